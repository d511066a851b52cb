/*
 * Wraps the host's file functions. FOpen returns a float handle that the caller passes to FGets,
 * FPuts and FEof, and finally to FClose. FDelete, FMkDir, FRmDir and FDir work on paths and return
 * the host's float or string reply.
 */
using GarteNo.PlugIn;

namespace GarteNo
{
    /// <summary>
    /// Contains file input and output methods.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static class AFFile
    {
        private static readonly byte[] FnFClose = ABHost.StringToByteArray("FCLOSE");
        /// <summary>
        /// The host's reply is discarded, so this wrapper gives no sign of whether the close
        /// succeeded.
        /// </summary>
        public static void FClose(float fh)
        {
            ABHost.CallFunction(FnFClose, new ATVar(fh));
        }

        private static readonly byte[] FnFDelete = ABHost.StringToByteArray("FDELETE");
        public static float FDelete(string path)
        {
            return ABHost.CallFunction(FnFDelete, new ATVar(path)).GetFloat();
        }
    
        private static readonly byte[] FnFEof = ABHost.StringToByteArray("FEOF");
        public static float FEof(float fh)
        {
            return ABHost.CallFunction(FnFEof, new ATVar(fh)).GetFloat();
        }

        private static readonly byte[] FnFGets = ABHost.StringToByteArray("FGETS");
        public static string FGets(float fh)
        {
            return ABHost.CallFunction(FnFGets, new ATVar(fh)).GetString();
        }

        private static readonly byte[] FnFMkDir = ABHost.StringToByteArray("FMKDIR");
        public static float FMkDir(string path)
        {
            return ABHost.CallFunction(FnFMkDir, new ATVar(path)).GetFloat();
        }

        private static readonly byte[] FnFOpen = ABHost.StringToByteArray("FOPEN");
        /// <summary>
        /// The returned float is the handle that the other methods in this class expect as fh.
        /// </summary>
        public static float FOpen(string file, string mode, float shared)
        {
            return ABHost.CallFunction(FnFOpen, new ATVar(file), new ATVar(mode), new ATVar(shared)).GetFloat();
        }
        /// <summary>
        /// The two-argument form sends 0 for the shared flag.
        /// </summary>
        public static float FOpen(string file, string mode)
        {
            return ABHost.CallFunction(FnFOpen, new ATVar(file), new ATVar(mode), new ATVar(0f)).GetFloat();
        }

        private static readonly byte[] FnFPuts = ABHost.StringToByteArray("FPUTS");
        /// <summary>
        /// The text comes before the handle in the argument order, and nothing is returned.
        /// </summary>
        public static void FPuts(string text, float fh)
        {
            ABHost.CallFunction(FnFPuts, new ATVar(text), new ATVar(fh));
        }

        private static readonly byte[] FnFRmDir = ABHost.StringToByteArray("FRMDIR");
        public static float FRmDir(string path)
        {
            return ABHost.CallFunction(FnFRmDir, new ATVar(path)).GetFloat();
        }

        private static readonly byte[] FnFDir = ABHost.StringToByteArray("FDIR");
        /// <summary>
        /// flags is forwarded as a float, and the result comes back as one string.
        /// </summary>
        public static string FDir(string path, float flags)
        {
            return ABHost.CallFunction(FnFDir, new ATVar(path), new ATVar(flags)).GetString();
        }
    }
}
