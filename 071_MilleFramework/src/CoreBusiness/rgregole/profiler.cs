/*
 * Pairs a function name with an integer execution time; the parameterless constructor leaves the
 * name empty and the time zero.
 */
namespace CoreBusiness.rgregole
{
	public class profiler
	{
		private string funcName;
		private int funcExecTime;
		public string FuncName
		{
			get
			{
				return funcName;
			}
			set
			{
				funcName = value;
			}
		}
		public int FuncExecTime
		{
			get
			{
				return funcExecTime;
			}
			set
			{
				funcExecTime = value;
			}
		}
		public profiler()
		{
			funcName = string.Empty;
		}
		public profiler(string func_name, int func_exec_time)
		{
			funcName = string.Empty;
			// A null func_name replaces the empty default, so FuncName then returns null.
			funcName = func_name;
			funcExecTime = func_exec_time;
		}
	}
}
