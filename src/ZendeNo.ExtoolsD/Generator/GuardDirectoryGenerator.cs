/*
 * Writes an index.html holding a script that sends the browser one page back. The file goes into
 * the constructor's directory, below the base path passed to Generate. If the file cannot be
 * opened, the error is logged, or it is rethrown when no logger is given.
 */
using System;
using System.IO;

namespace ZendeNo.ExtoolsD.Generator
{
	public sealed class GuardDirectoryGenerator : IProjectGenerator
	{
		private string mBasePath;

		public GuardDirectoryGenerator(string basePath)
		{
			mBasePath = basePath;
		}

		public string GetDirectory()
		{
			return mBasePath;
		}

		public void Generate(string basePath, Logger logger)
		{
			FileStream f;
			try
			{
				// FileMode.Create overwrites an existing index.html, and the directory must
				// already exist.
				f = new FileStream(basePath + "/" + this.GetDirectory() + "/index.html", FileMode.Create);
			}
			catch(Exception ex)
			{
				if (logger != null)
				{
					logger.AddError(ex.Message);
					logger.AddError("Could not save to: " + basePath);
					return;
				}
				else
				{
					throw ex;
				}
			}

			StreamWriter sw = new StreamWriter(f);
			sw.WriteLine("<script>history.go(-1);</script>");
			sw.Close();
			f.Close();
		}
	}
}
