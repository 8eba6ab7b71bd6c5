// Stand-in for RentaRelLogger, an outside logging library that can't be had here:
// one logger per name, writing its lines to System.Diagnostics.Trace.
using System;
using System.Collections;
using System.Diagnostics;

namespace RentaRelLogger
{
	public class Logger
	{
		private static Hashtable loggers = new Hashtable();
		private string name;

		private Logger(string theName)
		{
			name = theName;
		}

		public static Logger GetLogger(string name)
		{
			lock(loggers)
			{
				Logger logger = (Logger)loggers[name];
				if(logger == null)
				{
					logger = new Logger(name);
					loggers[name] = logger;
				}
				return logger;
			}
		}

		public void Info(string message)
		{
			Trace.WriteLine(DateTime.Now.ToString("s") + " INFO  " + name + ": " + message);
		}

		public void Error(string message)
		{
			Trace.WriteLine(DateTime.Now.ToString("s") + " ERROR " + name + ": " + message);
		}
	}
}
