using System;

namespace GarteNo
{
	/// <summary>
	/// The arguments of a script call, for plug-in methods of the form static ATVar F(ATArgList).
	/// </summary>
	public unsafe struct ATArgList
	{
		private readonly int count;
		private readonly ATVar* args;

		public ATArgList(int argNum, ATVar* args)
		{
			this.count = argNum;
			this.args = args;
		}

		public ATVar this[int index]
		{
			get
			{
				if ((uint)index >= (uint)count)
					throw new IndexOutOfRangeException();
				return args[index];
			}
		}
	}
}
