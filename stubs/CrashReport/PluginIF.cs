// Stand-in for the crash reporter's native plugin: it keeps the report info and prints it.
namespace TwitterPlugin
{
	public static class PluginIF
	{
		public static string CrashReportInfo { get; private set; }

		public static void setCrashReportInfo(string info, bool flag)
		{
			CrashReportInfo = info;
			System.Console.Error.WriteLine("crash report info: " + info);
		}
	}
}
