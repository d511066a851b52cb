using System;
using System.Collections.Generic;
using System.Text;
using GarteNo.PlugIn;                 // import API elements

namespace GarteNo
{
    /// <summary>
    /// GarteNo API functions related to Info namespace
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static class AFInfo
    {

        /// <summary>
        /// CategoryAddSymbols function adds the AmiQuote symbol to the watchlist or other category.
        /// </summary>
        /// <param name="name">Symbol name.</param>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///     <para>Index of the category. It specifies which watchlist/group etc. to use</para>
        /// </param>
        /// <returns>No return value.</returns>
        /// <example>
        /// <code language="AFL">
        /// aa=aa+1;
        /// CategoryAddSymbol( Name(), categoryWatchlist, aa);
        /// printf("Name added: " + CategoryGetName( 4, aa ) + "\n");
        /// </code>
        /// </example>
        public static void CategoryAddSymbol(string name, Category category, int index)
        {
            // Arguments go to the host by position: symbol name, then category, then index. The
            // enum is cast to float because the host takes numbers as floats.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( (float)category ), 
                new ATVar( index ) 
            };
            // The host's result is discarded, so the caller gets no signal of success or failure
            // from this wrapper.
            ABHost.CallFunction(FnCategoryAddSymbol, ArgV);
        }

        /// <summary>
        /// CategoryAddSymbols function adds the AmiQuote symbol to the watchlist or other category.
        /// </summary>
        /// <param name="name">Symbol name.</param>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///     <para>Index of the category. It specifies which watchlist/group etc. to use</para>
        /// </param>
        /// <returns>No return value.</returns>
        /// <example>
        /// <code language="AFL">
        /// aa=aa+1;
        /// CategoryAddSymbol( Name(), categoryWatchlist, aa);
        /// printf("Name added: " + CategoryGetName( 4, aa ) + "\n");
        /// </code>
        /// </example>
        public static void CategoryAddSymbol(string name, float category, float index)
        {
            // This is the float overload. The argument order matches the enum overload, so both
            // reach the same host function with identical layouts.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( category ), 
                new ATVar( index ) 
            };
            // The result is discarded, as in the enum overload.
            ABHost.CallFunction(FnCategoryAddSymbol, ArgV);
        }

        /// <summary>
        /// CategoryFind function returns index of the category defined by the name and type
        /// </summary>
        /// <param name="name">Name of the category to search for. Supported value depends on the category parameter.</param> 
        /// <param name="category">Category type.</param> 
        /// <returns>Returns the index of the category or -1 if the category is not found.</returns> 
        /// <remarks>The following table displays how the category parameter affects the name parameter. 
        /// For convenience, an EnumCategory type has been created for category.<br/> 
        /// <list type="table">
        ///   <listheader>
        ///     <term>category </term>
        ///     <description> name</description>
        ///   </listheader>
        ///   <item>
        ///     <term>0 </term>
        ///     <description>watchlist name</description>
        ///   </item>
        ///   <item>
        ///     <term>1</term>
        ///     <description> group name </description> 
        ///   </item>
        ///   <item>
        ///     <term>2</term>
        ///     <description> market name </description> 
        ///   </item>
        ///   <item>
        ///     <term>3</term>
        ///     <description> sector name </description> 
        ///   </item>
        ///   <item>
        ///     <term>4</term>
        ///     <description> industry name </description> 
        ///   </item>
        /// </list></remarks>
        public static float CategoryFind(string name, Category category)
        {
            ATVar fV;
            // The order is name, then category. Reversing it would make the host read the name as
            // the category type.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( (float)category ) 
            };
            fV = ABHost.CallFunction(FnCategoryFind, ArgV);

            // A result of -1 means not found, so callers must test for it before using the value
            // as an index.
            return fV.GetFloat();
        }


        /// <summary>
        /// CategoryFind function returns index of the category defined by the name and type
        /// </summary>
        /// <param name="name">Name of the category to search for. Supported value depends on the category parameter.</param> 
        /// <param name="category">Category type.</param> 
        /// <returns>Returns the index of the category or -1 if the category is not found.</returns> 
        /// <remarks>The following table displays how the category parameter affects the name parameter. 
        /// For convenience, an EnumCategory type has been created for category.<br/> 
        /// <list type="table">
        ///   <listheader>
        ///     <term>category </term>
        ///     <description> name</description>
        ///   </listheader>
        ///   <item>
        ///     <term>0 </term>
        ///     <description>watchlist name</description>
        ///   </item>
        ///   <item>
        ///     <term>1</term>
        ///     <description> group name </description> 
        ///   </item>
        ///   <item>
        ///     <term>2</term>
        ///     <description> market name </description> 
        ///   </item>
        ///   <item>
        ///     <term>3</term>
        ///     <description> sector name </description> 
        ///   </item>
        ///   <item>
        ///     <term>4</term>
        ///     <description> industry name </description> 
        ///   </item>
        /// </list></remarks>
        public static float CategoryFind(string name, float category)
        {
            ATVar fV;
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( category ) 
            };
            // This is the same host call as the enum overload. The category number is passed
            // through unchanged as a float.
            fV = ABHost.CallFunction(FnCategoryFind, ArgV);
            return fV.GetFloat();
        }

        /// <summary>
        /// CategoryGetName function retrieves a name of the category with a given index.
        /// </summary>
        /// <param name="category">Category type.</param> 
        /// <param name="index">Index of the category. It specifies which watchlist/group etc. to use.</param> 
        /// <returns>Returns a name of the category or '' if category does not exist at given index.</returns> 
        public static string CategoryGetName(Category category, int index)
        {
            ATVar fV;
            // The category comes before the index here, unlike the add, remove and set-name calls,
            // where the symbol or new name comes first.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( (float)category ), 
                new ATVar( index ) 
            };
            fV = ABHost.CallFunction(FnCategoryGetName, ArgV);
            // A category that does not exist at the given index yields an empty string, not null
            // and not an exception.
            return fV.GetString();
        }

        /// <summary>
        /// CategoryGetName function retrieves a name of the category with a given index.
        /// </summary>
        /// <param name="category">Category type.</param> 
        /// <param name="index">Index of the category. It specifies which watchlist/group etc. to use.</param> 
        /// <returns>Returns a name of the category or '' if category does not exist at given index.</returns> 
        public static string CategoryGetName(float category, float index)
        {
            ATVar fV;
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( category ), 
                new ATVar( index ) 
            };
            fV = ABHost.CallFunction(FnCategoryGetName, ArgV);
            return fV.GetString();
        }

        /// <summary>
        /// CategoryGetSymbols function lists symbols from a category.
        /// </summary>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <param name="mode">Mode flags (default: 0). Mode parameter specifies how to separate the symbols.
        /// like 'A', ',', or ';'.If mode = 1, it uses space as a seporator, If mode = 2, it
        /// intersects with currently quoted stock, if mode = 4, it separates each word with 'A'.</param>
        /// <see cref="CategoryGetSymbolsMode"/>
        /// <returns>Returns a list of symbols.</returns>
        /// <remarks>As a result, GarteNo provides only symbols from selected category, separated by commas, and enclosed in symbol prefix &amp; suffix. For example, Name() is:
        /// <code>:|NYSE|T:|NYSE|IBM:|NYSE|GE</code>
        /// where :|NYSE| is prefix and |ras|  is suffix that encloses each symbol.
        /// When comma (,) separation is not needed, it may be replaced with AFL code line, like:
        /// <code>str = StrReplace( Name(), "|", " ");	// remove pipe signs
        /// </code>
        /// </remarks>
        public static string CategoryGetSymbols(Category category, int index, CategoryGetSymbolsMode mode)
        {
            ATVar fV;
            // The order is category, index, mode. The mode value from CategoryGetSymbolsMode is
            // passed to the host as it stands.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( (float)category ), 
                new ATVar( index ), 
                new ATVar( mode ) 
            };
            fV = ABHost.CallFunction(FnCategoryGetSymbols, ArgV);
            return fV.GetString();
        }

        /// <summary>
        /// CategoryGetSymbols function lists symbols from a category.
        /// </summary>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <param name="mode">Mode flags (default: 0). Mode parameter specifies how to separate the symbols.
        /// like 'A', ',', or ';'.If mode = 1, it uses space as a seporator, If mode = 2, it
        /// intersects with currently quoted stock, if mode = 4, it separates each word with 'A'.</param>
        /// <see cref="CategoryGetSymbolsMode"/>
        /// <returns>Returns a list of symbols.</returns>
        /// <remarks>As a result, GarteNo provides only symbols from selected category, separated by commas, and enclosed in symbol prefix &amp; suffix. For example, Name() is:
        /// <code>:|NYSE|T:|NYSE|IBM:|NYSE|GE</code>
        /// where :|NYSE| is prefix and |ras|  is suffix that encloses each symbol.
        /// When comma (,) separation is not needed, it may be replaced with AFL code line, like:
        /// <code>str = StrReplace( Name(), "|", " ");	// remove pipe signs
        /// </code>
        /// </remarks>
        public static string CategoryGetSymbols(Category category, int index, float mode)
        {
            ATVar fV;
            // The mode is given as a raw float, so combined or unlisted flag values reach the host
            // without any check.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( (float)category ), 
                new ATVar( index ), 
                new ATVar( mode ) 
            };
            fV = ABHost.CallFunction(FnCategoryGetSymbols, ArgV);
            return fV.GetString();
        }

        /// <summary>
        /// CategoryGetSymbols function lists symbols from a category.
        /// </summary>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <param name="mode">Mode flags (default: 0). Mode parameter specifies how to separate the symbols.
        /// like 'A', ',', or ';'.If mode = 1, it uses space as a seporator, If mode = 2, it
        /// intersects with currently quoted stock, if mode = 4, it separates each word with 'A'.</param>
        /// <see cref="CategoryGetSymbolsMode"/>
        /// <returns>Returns a list of symbols.</returns>
        /// <remarks>As a result, GarteNo provides only symbols from selected category, separated by commas, and enclosed in symbol prefix &amp; suffix. For example, Name() is:
        /// <code>:|NYSE|T:|NYSE|IBM:|NYSE|GE</code>
        /// where :|NYSE| is prefix and |ras|  is suffix that encloses each symbol.
        /// When comma (,) separation is not needed, it may be replaced with AFL code line, like:
        /// <code>str = StrReplace( Name(), "|", " ");	// remove pipe signs
        /// </code>
        /// </remarks>
        public static string CategoryGetSymbols(float category, float index, float mode)
        {
            ATVar fV;
            // In this all-float form, every argument goes to the host as a float, including the
            // index.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( category ), 
                new ATVar( index ), 
                new ATVar( mode ) 
            };
            fV = ABHost.CallFunction(FnCategoryGetSymbols, ArgV);
            return fV.GetString();
        }


        /// <summary>
        /// CategoryGetSymbols function lists symbols from a category.
        /// </summary>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <see cref="CategoryGetSymbolsMode"/>
        /// <returns>Returns a list of symbols.</returns>
        /// <remarks>As a result, GarteNo provides only symbols from selected category, separated by commas, and enclosed in symbol prefix &amp; suffix. For example, Name() is:
        /// <code>:|NYSE|T:|NYSE|IBM:|NYSE|GE</code>
        /// where :|NYSE| is prefix and |ras|  is suffix that encloses each symbol.
        /// When comma (,) separation is not needed, it may be replaced with AFL code line, like:
        /// <code>str = StrReplace( Name(), "|", " ");	// remove pipe signs
        /// </code>
        /// </remarks>
        public static string CategoryGetSymbols(Category category, int index)
        {
            // Omitting the mode means mode 0, the default, comma-separated list.
            return CategoryGetSymbols(category, index, 0f);
        }

        /// <summary>
        /// CategoryGetSymbols function lists symbols from a category.
        /// </summary>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <see cref="CategoryGetSymbolsMode"/>
        /// <returns>Returns a list of symbols.</returns>
        /// <remarks>As a result, GarteNo provides only symbols from selected category, separated by commas, and enclosed in symbol prefix &amp; suffix. For example, Name() is:
        /// <code>:|NYSE|T:|NYSE|IBM:|NYSE|GE</code>
        /// where :|NYSE| is prefix and |ras|  is suffix that encloses each symbol.
        /// When comma (,) separation is not needed, it may be replaced with AFL code line, like:
        /// <code>str = StrReplace( Name(), "|", " ");	// remove pipe signs
        /// </code>
        /// </remarks>
        public static string CategoryGetSymbols(float category, float index)
        {
            // This uses mode 0, like the enum form, but goes through the all-float overload.
            return CategoryGetSymbols(category, index, 0);
        }

        /// <summary>
        /// CategoryRemoveSymbol function removes a symbol from a category.
        /// </summary>
        /// <param name="name">Symbol name.</param>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        /// </param>
        /// <returns>No return value.</returns>
        /// <example>
        /// <code language="AFL">
        /// aa=aa+1;
        /// CategoryRemoveSymbol( Name(), categoryWatchlist, aa);
        /// printf("Name removed " + "\n");
        /// </code>
        /// </example>
        public static void CategoryRemoveSymbol(string name, Category category, int index)
        {
            // The layout is the same as CategoryAddSymbol: symbol name, category, index.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( (float)category ), 
                new ATVar( index ) 
            };
            // The result is discarded, so removing a symbol that is not in the category gives the
            // caller no distinct outcome.
            ABHost.CallFunction(FnCategoryRemoveSymbol, ArgV);
        }

        /// <summary>
        /// CategoryRemoveSymbol function removes a symbol from a category.
        /// </summary>
        /// <param name="name">Symbol name.</param>
        /// <param name="category">Category type.</param>
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        /// </param>
        /// <returns>No return value.</returns>
        /// <example>
        /// <code language="AFL">
        /// aa=aa+1;
        /// CategoryRemoveSymbol( Name(), categoryWatchlist, aa);
        /// printf("Name removed " + "\n");
        /// </code>
        /// </example>
        public static void CategoryRemoveSymbol(string name, float category, float index)
        {
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( category ), 
                new ATVar( index ) 
            };
            ABHost.CallFunction(FnCategoryRemoveSymbol, ArgV);
        }

        /// <summary>
        /// CategorySetName function renames (or sets) the name for any category.
        /// </summary>
        /// <param name="name">New name of the category.</param> 
        /// <param name="category">Category type.</param> 
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <returns>No return value.</returns>
        public static void CategorySetName(string name, Category category, int index)
        {
            // The new name comes first, then category and index, matching the add and remove
            // calls.
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( (float)category ), 
                new ATVar( index ) 
            };
            // The result is discarded, so an index outside the documented range is not reported
            // back.
            ABHost.CallFunction(FnCategorySetName, ArgV);
        }

        /// <summary>
        /// CategorySetName function renames (or sets) the name for any category.
        /// </summary>
        /// <param name="name">New name of the category.</param> 
        /// <param name="category">Category type.</param> 
        /// <param name="index">
        ///   <para>Index of the category. It specifies which watchlist/group etc. to use.</para>
        ///   <para>If category is set to categoryWatchList, index is a watchlist number (0..19)</para>
        ///   <para>If category is set to categoryGroup, index is a group ID (0..199)</para>
        ///   <para>If category is set to categoryMarket, index is a market ID (0..49)</para>
        ///   <para>If category is set to categorySector, index is a sector ID (0..399) </para>
        ///   <para>If category is set to categoryIndustry, index is an industry ID (0..399) </para>
        /// </param>
        /// <returns>No return value.</returns>
        public static void CategorySetName(string name, float category, float index)
        {
            ATVar[] ArgV = new ATVar[] { 
                new ATVar( name ), 
                new ATVar( category ), 
                new ATVar( index ) 
            };
            ABHost.CallFunction(FnCategorySetName, ArgV);
        
        }

        /// <summary>
        /// FullName function returns detailed name of the symbol quoted, including exchange name.
        /// </summary>
        /// <returns>Returns a full name of the symbol, like 'NYSE:IBM' </returns>
        /// <example>
        /// <code language="afl">
        /// // printf(FullName());  ', printf("FullName= "+ FullName() + "\n");'
        /// </code>
        /// </example>
        public static string FullName()
        {
            // FULLNAME takes no arguments, so an empty argument array is passed and the current
            // symbol is implied.
            return ABHost.CallFunction(FnFullName, new ATVar[0] { }).GetString();
        }

        /// <summary>
        /// Name function returns name of symbol currently quoted.
        /// </summary>
        /// <returns>Returns name of the symbol.</returns>
        /// <example>
        /// <code language="afl">
        /// // printf(Name());
        /// </code>
        /// </example>
        public static string Name()
        {
            // Passing no arguments asks the host for the symbol currently being processed.
            return ABHost.CallFunction(FnName, new ATVar[0] { }).GetString();
        }

        /// <summary>
        /// GetDatabaseName() function returns the name of the database from which
        /// symbol was taken when it's quoted.
        /// </summary>
        /// <returns>Returns the name of the database from which symbol was taken when it's quoted.</returns>
        public static string GetDatabaseName()
        {
            // The database name also comes from the host's current context and takes no arguments.
            return ABHost.CallFunction(FnGetDatabaseName, new ATVar[0] { }).GetString();
        }

        /// <summary>
        /// GetFnData function fetches fundamental data fields from the database.
        /// </summary>
        /// <param name="fieldName">
        /// <para>A string defining the indicator field name (see Analysis Settings: Indicators Reference List). 
        /// The field name can be in one of the following formats:</para>
        /// <para>(1) 'FieldName' - indicator field name of the value defined in the
        /// current settings, like: PE</para>
        /// <para>(2) 'MarketName::FieldName' - indicator field name of the value defined in the
        /// named market, like: USA::PE</para>
        /// </param>
        /// <returns>A floating point number greater than -1e+010. If the value
        /// for requested fundamental data is not defined (has empty value) the returned
        /// number will be in range 1.0e-010 greater or less then -1e+010 (for example:
        /// -1.0000000036.0e-010). You can use _DEFAULT minus precision variable as an empty value representation.</returns>
        public static float GetFnData(string fieldName)
        {
            // The host signals an empty field with a value near -1e10, not with NaN or an
            // exception. Callers must compare against that band rather than test for zero.
            return ABHost.CallFunction(FnGetFnData, new ATVar(fieldName)).GetFloat();
        }

        /// <summary>
        /// GetGroupId() function returns sequence number of the group the symbol
        /// belongs to.
        /// </summary>
        /// <remarks>The range of valid group numbers is: 0..199</remarks>
        /// <returns>Returns the sequence number of the group the symbol
        /// belongs to</returns>
        /// <remarks>See also: GetIndustryId, GetMarketId, GetSectorId  functions</remarks>
        /// <example>
        /// <code language="AFL">
        /// _Section("Section-1");
        /// printf("Page  group: "+GetGroupName() + "\n"); // -
        /// _Section("Section-2");
        /// printf("Page  group: "+GetSectorName() + "\n"); // -
        /// printf("Page  industry: "+GetIndustryName() + "\n"); // -
        /// _Section("Section-3");
        /// printf("Page  market: "+GetMarketName() + "\n"); // -
        /// </code>
        /// </example>
        public static float GroupId()
        {
            // The host's GROUPID entry serves both the ID and the name of the group. An argument
            // of 0 selects the numeric ID read here with GetFloat, and GroupName passes 1 to get
            // the text. Keep the two selectors and the two getters paired.
            return ABHost.CallFunction(FnGroupId, new ATVar(0.0f)).GetFloat();
        }

        /// <summary>
        /// GetGroupId() function returns name of the group the symbol
        /// belongs to.
        /// </summary>
        /// <remarks>See also: GetGroupId, GetIndustryName, GetMarketName, GetSectorName  functions</remarks>
        /// <example>
        /// <code language="AFL">
        /// _Section("Section-1");
        /// printf("Page  group: "+GetGroupName() + "\n"); // -
        /// _Section("Section-2");
        /// printf("Page  group: "+GetSectorName() + "\n"); // -
        /// printf("Page  industry: "+GetIndustryName() + "\n"); // -
        /// _Section("Section-3");
        /// printf("Page  market: "+GetMarketName() + "\n"); // -
        /// </code>
        /// </example>
        public static string GroupName()
        {
            // This is the same host entry as GroupId, with selector 1, so the result is read as a
            // string. If this is switched to GetFloat or selector 0, the numeric ID comes back
            // instead of the name.
            return ABHost.CallFunction(FnGroupId, new ATVar(1)).GetString();
        }

        /// <summary>
        /// GetIndustryId() function returns sequence number of the industry the symbol
        /// belongs to.
        /// </summary>
        /// <remarks>
        /// The range of valid industry numbers is: 0..497
        /// <note type="note">When the symbol does not have assigned sector/industry
        /// the industry ID equal to 22498 will be returned, and the industry
        /// will be labeled -None-/-Index-.</note>
        /// </remarks>
        /// <returns>Returns a number</returns>
        /// <see cref="GroupId"/>
        /// <see cref="MarketId"/>
        /// <see cref="SectorId"/>
        /// <see cref="IndustryName"/>
        public static float IndustryId()
        {
            // Selector 0 on INDUSTRYID returns the numeric industry ID, and IndustryName uses 1 on
            // the same entry for the text.
            return ABHost.CallFunction(FnIndustryId, new ATVar(0.0f)).GetFloat();
        }

        /// <summary>
        /// GetIndustryName() function returns the name of the industry the symbol
        /// belongs to.
        /// </summary>
        /// <returns>Returns an industry name</returns>
        /// <see cref="GroupName"/>
        /// <see cref="MarketName"/>
        /// <see cref="SectorName"/>
        /// <see cref="IndustryId"/>
        public static string IndustryName()
        {
            // Selector 1 on the shared INDUSTRYID entry returns the industry name rather than the
            // ID.
            return ABHost.CallFunction(FnIndustryId, new ATVar(1)).GetString();
        }

        /// <summary>
        /// InWatchList function checks the membership of the symbol in the given watch list.
        /// </summary>
        /// <param name="watchListNo">Watchlist number; valid range is: 0..19</param>
        /// <returns>Returns true if the symbol is in the given watchlist, or false if does not exist.</returns>
        /// <example>
        /// <code language="afl">
        /// listNo = 0;
        /// if ( InWatchList( listNo ) )
        ///   printf("Symbol is in the watchlist # " + NumToStr( listNo ) + "\n");
        /// </code>
        /// </example>
        public static bool InWatchList(float watchListNo)
        {
            // Any nonzero host result counts as membership, not only exactly 1.
            if (ABHost.CallFunction(FnInWatchList, new ATVar(watchListNo)).GetFloat() != 0.0f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// InWatchListName function checks the membership of the symbol in the given watch list.
        /// </summary>
        /// <param name="watchListName">Watchlist name.</param>
        /// <returns>Returns true if the symbol is in the given watch list.</returns>
        public static bool InWatchListName(string watchListName)
        {
            // The name is passed as a string, so matching is done entirely by the host. As in
            // InWatchList, any nonzero result means true.
            if (ABHost.CallFunction(FnInWatchListName, new ATVar(watchListName)).GetFloat() != 0.0f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// IsContinuous() function returns true value when the symbol quoted
        /// has continuous symbol switching option set.
        /// </summary>
        /// <returns>Returns true if  the symbol quoted
        /// has continuous symbol switching option set, or false if does not exist.</returns>
        public static bool IsContinuous()
        {
            // This call takes no argument and converts the numeric answer to a bool: nonzero is
            // true.
            if (ABHost.CallFunction(FnIsContinuous).GetFloat() != 0.0f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// IsFavorite() function returns true value when the symbol quoted
        /// belongs to the predefined Favorites watch list.
        /// </summary>
        /// <returns>Returns true if  the symbol quoted
        /// belongs to the predefined Favourites list, or false if does not exist.</returns>
        public static bool IsFavorite()
        {
            // The result is mapped to a bool, as in IsContinuous.
            if (ABHost.CallFunction(FnIsFavorite).GetFloat() != 0.0f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// IsIndex() function returns true value when the symbol quoted
        /// was assigned to the index group in AmiQuote. 
        /// </summary>
        /// <returns>Returns true if  the symbol quoted
        /// was assigned to the index group, or false if does not exist.</returns>
        public static bool IsIndex()
        {
            // The result is mapped to a bool, as in IsContinuous.
            if (ABHost.CallFunction(FnIsIndex).GetFloat() != 0.0f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// GetMarketId() function returns sequence number of the market of the quoted symbol.
        /// </summary>
        /// <remarks>
        /// <para>The symbol comes from exchange 'NAS'. The language describes the market NASDAQ. 
        /// The NASDAQ belongs to two groups: 'Indices', 'USA'. Their sequence numbers are 0 and 7.</para>
        /// <para>The range of valid market numbers is: 0..49</para>
        /// </remarks>
        /// <returns>Returns a number</returns>
        /// <see cref="GroupId"/>
        /// <see cref="IndustryId"/>
        /// <see cref="SectorId"/>
        /// <see cref="MarketName"/>
        public static float MarketId()
        {
            // Selector 0 on MARKETID returns the numeric market ID, and MarketName uses 1 on the
            // same entry.
            return ABHost.CallFunction(FnMarketId, new ATVar(0.0f)).GetFloat();
        }

        /// <summary>
        /// GetMarketId() function returns the name of the market in which a stock is traded. 
        /// </summary>
        /// <remarks>
        /// The symbol comes from exchange 'NAS'. The language describes the market NASDAQ. 
        /// The NASDAQ belongs to two groups: 'Indices', 'USA'.
        /// </remarks>
        /// <returns>Returns a market name</returns>
        /// <see cref="GroupName"/>
        /// <see cref="IndustryName"/>
        /// <see cref="SectorName"/>
        /// <see cref="MarketId"/>
        public static string MarketName()
        {
            // Selector 1 on the shared MARKETID entry returns the market name.
            return ABHost.CallFunction(FnMarketId, new ATVar(1)).GetString();
        }
        
        /// <summary>
        /// GetSectorId() function returns sequence number of the sector the symbol
        /// belongs to.
        /// </summary>
        /// <remarks>
        /// The range of valid sector numbers is: 0..497 
        /// <note type="note">When the symbol does not have assigned sector/industry
        /// the sector ID equal to 126 will be returned, and the sector will be
        /// labeled -None-.</note>
        /// </remarks>
        /// <returns>Returns a number</returns>
        /// <see cref="GroupId"/>
        /// <see cref="IndustryId"/>
        /// <see cref="MarketId"/>
        /// <see cref="SectorName"/>
        public static float SectorId()
        {
            // Selector 0 on SECTORID returns the numeric sector ID, and SectorName uses 1 on the
            // same entry.
            return ABHost.CallFunction(FnSectorId, new ATVar(0.0f)).GetFloat();
        }

        /// <summary>
        /// GetSectorId() function returns the name of the sector the symbol
        /// belongs to.
        /// </summary>
        /// <returns>Returns a sector name</returns>
        /// <see cref="GroupName"/>
        /// <see cref="IndustryName"/>
        /// <see cref="MarketName"/>
        /// <see cref="SectorId"/>
        public static string SectorName()
        {
            // Selector 1 on the shared SECTORID entry returns the sector name.
            return ABHost.CallFunction(FnSectorId, new ATVar(1)).GetString();
        }

        /// <summary>
        /// GicsId() function returns the GICS code of the symbol's industry. 
        /// </summary>
        /// <remarks>
        /// <para>Global Industry Classification Standard (GICS) classifies stocks based on the company's 
        /// primary business activity, establishing linkages between company fundamentals and economic measures.</para>
        /// </remarks>
        /// <param name="mode">
        /// <para>1 - returns only the GICS code in GG IIIIII EE format where 
        /// GG denotes the industry group number, III the industry number and EE the sub-industry number.</para>
        /// <para>2 - returns GICS code (format as above) and the industry name separated with the | (pipe) character.</para>
        /// <para>By default the mode is set to 1.</para>
        /// </param>
        /// <remarks>
        /// For detailed taxonomy please refer to the official Global Industry Classification which is composed of 
        /// 10 sectors, 24 industry groups, 67 industries and 156 sub-industries. 
        /// The page also gives the user all descriptions of corporations and businesses which are belonging to each 
        /// industry and group.
        /// </remarks>
        /// <returns>Returns a completed GICS node, either "GG" or "GG|Industry Group Name"</returns>
        public static string GicsId(float mode)
        {
            // The mode is passed to the host unchanged. Per the documented formats, mode 2 adds a
            // pipe and a name after the code, so a caller parsing the result must split on the
            // pipe.
            return ABHost.CallFunction(FnGicsId, new ATVar(mode)).GetString();
        }

        /// <summary>
        /// InGics() function checks whether the symbol is included in the industry or sub-industry which is specified
        /// by the given GICS code segment.
        /// </summary>
        /// <param name="gicsCode">
        /// GICS code as a string (max 12 characters)
        /// gicsCode segments:
        /// <para>GG     - checks if the symbol is in the group  (2 rightmost digits)</para>
        /// <para>GG III - checks if the symbol is in the industry  (5 rightmost digits)</para>
        /// <para>GG III EE - checks if the symbol is in the sub-industry  (8 digits)</para>
        /// </param>
        /// <returns>Returns a number: 1 - if TRUE and 0 if FALSE</returns>
        public static float InGics(string gicsCode)
        {
            // The return is a raw float, not a bool, so callers compare it with 0 themselves.
            return ABHost.CallFunction(FnInGics, new ATVar(gicsCode)).GetFloat();
        }

        /// <summary>
        /// IcbId() function returns the ICB code of the symbol's industry. 
        /// </summary>
        /// <remarks>
        /// <para>Global Industry Classification Standard (ICB) is an industry classification taxonomy launched by
        /// Dow Jones and FTSE in 2005 based upon the former Dow Jones Global Classification Standard.</para>
        /// <para>ICB includes 10 industries, 19 super-sectors, 41 sectors and 114 sub-sectors.</para>
        /// </remarks>
        /// <param name="mode">
        /// <para>1 - returns only the ICB code in EE SS S S format where:</para>
        /// <para>    EE is industry code</para>
        /// <para>    SS is super-sector</para>
        /// <para>    S is sector</para>
        /// <para>    S is sub-sector</para>
        /// <para>2 - returns ICB code (format as above) and the sector name separated with the | (pipe) character.</para>
        /// <para>By default the mode is set to 1.</para>
        /// </param>
        /// <returns>Returns a completed ICB node, either "EESSSS" or "EESSSS|Sector Name"</returns>
        public static string IcbId(float mode)
        {
            // The mode is passed through unchanged. Mode 2 appends the sector name after a pipe.
            return ABHost.CallFunction(FnIcbId, new ATVar(mode)).GetString();
        }

        /// <summary>
        /// InIcb() function checks whether the symbol is included in the industry/super-sector/sector/sub-sector which is specified
        /// by the given ICB code segment.
        /// </summary>
        /// <param name="icbCode">
        /// ICB code as a string (max 10 characters)
        /// <para>    EE specifies industry</para>
        /// <para>    SS specifies super sector</para>
        /// <para>    SSS specifies sector</para>
        /// <para>    SSSS specifies sub-sector</para>
        /// </param>
        /// <returns>Returns a number: 1 - if TRUE and 0 if FALSE</returns>
        public static float InIcb(string icbCode)
        {
            // The host's numeric answer is returned unchanged. Callers must treat nonzero as
            // membership.
            return ABHost.CallFunction(FnInIcb, new ATVar(icbCode)).GetFloat();
        }

        /// <summary>
        /// The function CategoryCreate creates new category.
        /// </summary>
        /// <param name="name"> Name of the new category.</param>
        /// <param name="category">Category type.</param> 
        /// <returns>Returns index of the category if successful or -1 otherwise.</returns> 
        public static float CategoryCreate(string name, float category)
        {
            // The result is -1 on failure and the new category's index otherwise. Check it before
            // using it as an index in later category calls.
            return ABHost.CallFunction(FnCategoryCreate, new ATVar(name), new ATVar(category)).GetFloat();
        }

        /// <summary>
        /// The function CategoryCreate creates new category.
        /// </summary>
        /// <param name="name">  Name of the new category.</param>
        /// <param name="category">Category type.</param> 
        /// <returns>Returns index of the category if successful or -1otherwise.</returns> 
        public static float CategoryCreate(string name, Category category)
        {
            // This overload does the same thing with the enum as the category type. The result is
            // again -1 on failure.
            return ABHost.CallFunction(FnCategoryCreate, new ATVar(name), new ATVar(category)).GetFloat();
        }

        // helpers

        // cached function names passed to the host
        private static readonly byte[] FnCategoryAddSymbol = ABHost.StringToByteArray("CATEGORYADDSYMBOL");
        private static readonly byte[] FnCategoryFind = ABHost.StringToByteArray("CATEGORYFIND");
        private static readonly byte[] FnCategoryGetName = ABHost.StringToByteArray("CATEGORYGETNAME");
        private static readonly byte[] FnCategoryGetSymbols = ABHost.StringToByteArray("CATEGORYGETSYMBOLS");
        private static readonly byte[] FnCategoryRemoveSymbol = ABHost.StringToByteArray("CATEGORYREMOVESYMBOL");
        private static readonly byte[] FnCategorySetName = ABHost.StringToByteArray("CATEGORYSETNAME");
        private static readonly byte[] FnFullName = ABHost.StringToByteArray("FULLNAME");
        private static readonly byte[] FnGetDatabaseName = ABHost.StringToByteArray("GETDATABASENAME");
        private static readonly byte[] FnGetFnData = ABHost.StringToByteArray("GETFNDATA");
        private static readonly byte[] FnGroupId = ABHost.StringToByteArray("GROUPID");
        private static readonly byte[] FnIndustryId = ABHost.StringToByteArray("INDUSTRYID");
        private static readonly byte[] FnInWatchList = ABHost.StringToByteArray("INWATCHLIST");
        private static readonly byte[] FnInWatchListName = ABHost.StringToByteArray("INWATCHLISTNAME");
        private static readonly byte[] FnIsContinuous = ABHost.StringToByteArray("ISCONTINUOUS");
        private static readonly byte[] FnIsFavorite = ABHost.StringToByteArray("ISFAVORITE");
        private static readonly byte[] FnIsIndex = ABHost.StringToByteArray("ISINDEX");
        private static readonly byte[] FnMarketId = ABHost.StringToByteArray("MARKETID");
        private static readonly byte[] FnName = ABHost.StringToByteArray("NAME");
        private static readonly byte[] FnSectorId = ABHost.StringToByteArray("SECTORID");
        private static readonly byte[] FnGicsId = ABHost.StringToByteArray("GICSID");
        private static readonly byte[] FnInGics = ABHost.StringToByteArray("INGICS");
        private static readonly byte[] FnIcbId = ABHost.StringToByteArray("ICBID");
        private static readonly byte[] FnInIcb = ABHost.StringToByteArray("INICB");
        /// <summary>
        /// Both CategoryCreate overloads share this entry, so they differ only in how the category
        /// argument is typed.
        /// </summary>
        private static readonly byte[] FnCategoryCreate = ABHost.StringToByteArray("CATEGORYCREATE");

    }
}
