/*
 * Creates a project base directory and then, for each added generator in order, a subdirectory
 * named by that generator. It calls each generator's Generate with the base path and reports
 * progress to a Logger.
 */
using System.IO;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.Generator
{
	/// <summary>
	/// IProjectGeneratorを使用して、プロジェクトファイルを自動的に
	/// 作成するクラス。
	/// </summary>
	public class MakeprojectBatch
	{
		private List<IProjectGenerator> mGenerators;
		private string mBasePath;

		public MakeprojectBatch(string basePath)
		{
			mBasePath = basePath;
			mGenerators = new List<IProjectGenerator>();
		}

		public void AddGenerator(IProjectGenerator generator)
		{
			mGenerators.Add(generator);
		}

		public string GetDirectory()
		{
			return mBasePath;
		}
		
		/// <summary>
		/// プロジェクトファイルを作成する。
		/// ベースパスが存在しない場合は、自動的に作成する。
		/// </summary>
		public void Generate(Logger logger)
		{
			if (!MakeDir(GetDirectory())) {
				logger.AddError("Couldn't make directory:" + GetDirectory());
				return;
			}
			logger.AddReport("Create directory:" + GetDirectory());

			foreach (IProjectGenerator tmpl in mGenerators) {
				string newdir = GetDirectory() + "/" + tmpl.GetDirectory();
				// Each generator's directory is relative to the base path. A failure to create it
				// logs an error and stops the whole batch.
				if (!Directory.Exists(newdir)) {
					if (!MakeDir(newdir)) {
						logger.AddError("Couldn't make directory:" + newdir);
						return;
					}
					logger.AddReport("Create directory:" + tmpl.GetDirectory());
				}

				tmpl.Generate(mBasePath, logger);
				// The shared logger's error flag stops the batch after the first generator that
				// logs an error, so later generators do not run.
				if (logger.IsError) {
					return;
				}
			}
			logger.AddReport("Generating has been completed successfully.");
		}

		private bool MakeDir(string dir)
		{
			try {
				// Any exception from CreateDirectory becomes false; an existing directory does not
				// throw.
				Directory.CreateDirectory(dir);
			} catch {
				return false;
			}
			return true;
		}
	}
}
