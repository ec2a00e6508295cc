/*
 * Base for file templates that render into lines and save them to disk. SaveTo renders on demand,
 * writes each result line with the configured encoding, and reports through an optional Logger.
 */
using System;
using System.IO;
using System.Text;

namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/// <summary>
	/// ソースファイルのテンプレートの基底クラス。
	/// </summary>
	public abstract class AbstractFileTemplate : ITemplateRenderable
	{
		/// <summary>
		/// 保存ファイル名
		/// </summary>
		public string Filename;
		
		/// <summary>
		/// 保存ファイルの文字エンコーディング
		/// </summary>
		public string Encode;
		
		/// <summary>
		/// レンダリング結果を指定されたパスに保存する。
		/// まだレンダリングを実施していない場合、暗黙的にレンダリングを
		/// 実施します。
		/// </summary>
		public bool SaveTo(string path, Logger logger)
		{
			if (!IsRendered()) {
				Render();
			}
			
			FileStream fs;
			try {
				// FileMode.Create replaces any existing file of that name in the directory.
				fs = new FileStream(path + "/" + Filename, FileMode.Create);
			} catch (Exception e) {
				// Without a logger the open failure propagates to the caller; with one it is
				// logged along with the target path.
				if (logger != null) {
					logger.AddError(e.Message);
					logger.AddError("Could not save to: " + path);
					return false;
				} else {
					throw e;
				}
			}
			
			StreamWriter sw = null;
			Encoding enc = null;
			// An encoding name the platform does not know is logged when possible, and the writer
			// falls back to its default encoding. Without a logger this happens silently.
			if (Encode != null && Encode.Length > 0) {
				try {
					enc = Encoding.GetEncoding(Encode);
				} catch (ArgumentException e) {
					enc = null;
					if (logger != null) {
						logger.AddError(e.Message);
					}
				}
			}
			try {
				if (enc != null) {
					sw = new StreamWriter(fs, enc);
				} else {
					sw = new StreamWriter(fs);
				}
				
				foreach (string l in GetResult()) {
					sw.WriteLine(l);
				}
				
				sw.Close();
				fs.Close();
				
				if (logger != null) {
					logger.AddReport(string.Format("Save '{0}' to: {1}",Filename,path));
				}
			}
			catch (Exception e) {
				// With a logger, write errors are logged and the method returns false.
				if (logger != null) {
					logger.AddError(e.Message);
					return false;
				}
				else {
					throw e;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// レンダリング結果を指定されたパスに保存する。
		/// まだレンダリングを実施していない場合、暗黙的にレンダリングを
		/// 実施します。
		/// </summary>
		public bool SaveTo(string path)
		{
			// Passing no logger means failures throw instead of being reported.
			return SaveTo(path, null);
		}
			
		public abstract bool IsRendered();
		public abstract void Render();
		public abstract void Render(TemplateRenderFilter filter);
		public abstract string[] GetResult();
	}
}
