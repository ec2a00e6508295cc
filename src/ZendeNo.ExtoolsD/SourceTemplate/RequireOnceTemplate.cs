using System;

namespace ZendeNo.ExtoolsD.SourceTemplate {
	/// <summary>
	/// require_once function template
	/// </summary>
	
	public class RequireOnceTemplate : ITemplateRenderable {
		private string mPath;
		
		private bool mHasRendered;
		private string[] mRenderedBuffer;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="file">File</param>
		
		public RequireOnceTemplate(string file) {
			// The path is written as a quoted PHP string literal. Quotes inside it are not
			// escaped.
			mPath = "\"" + file + "\"";
			mRenderedBuffer = new string[1];
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="file">File</param>
		
		public RequireOnceTemplate(string path, String file) {
			// Exactly one slash is placed between the PHP path expression and the file; for
			// example with XOOPS_ROOT_PATH and "a.php" the result is XOOPS_ROOT_PATH . "/a.php".
			if (!file.StartsWith("/")) {
				mPath = path + " . \"/" + file + "\"";
			} else {
				mPath = path + " . \"" + file + "\"";
			}
			mRenderedBuffer = new string[1];
		}

		/// <summary>
		/// Render the source
		/// </summary>
		/// <param name="filter">Filter</param>

		public void Render(TemplateRenderFilter filter) {
			if (filter != null) {
				mRenderedBuffer[0] = filter("require_once " + mPath + ";");
			} else {
				mRenderedBuffer[0] = "require_once " + mPath + ";";
			}
			mHasRendered = true;
		}
		/// <summary>
		/// Render the source
		/// </summary>

		public void Render() {
			Render(null);
		}
		/// <summary>
		/// Return the rendered code
		/// </summary>
		/// <returns>Result</returns>

		public string[] GetResult() {
			if (mHasRendered) {
				return mRenderedBuffer;
			}
			return new string[0];
		}
	}
}
