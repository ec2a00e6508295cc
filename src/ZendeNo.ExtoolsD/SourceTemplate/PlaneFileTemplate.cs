using System.Collections.Generic;
using System.Linq;

namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/// <summary>
	/// Plain file
	/// </summary>
	
	public class PlaneFileTemplate : AbstractFileTemplate
	{
		bool mHasRendered;

		List<string> mBuf;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filename">Filename</param>
		
		public PlaneFileTemplate(string filename)
		{
			this.Filename = filename;
			mBuf = new List<string>();
		}

		/// <summary>
		/// Append a row
		/// </summary>
		/// <param name="line">Line</param>
		
		public void AppendCode(string line)
		{
			mBuf.Add(line);
		}

		/// <summary>
		/// Append a line feed
		/// </summary>

		public void AppendBreak()
		{
			mBuf.Add("");
		}

		/// <summary>
		/// Render the source code
		/// </summary>

		public override void Render()
		{
			// No operation
		}

		/// <summary>
		/// Render the source
		/// </summary>
		/// <param name="filter">Filter</param>
		
		public override void Render(TemplateRenderFilter filter)
		{
			// The filter changes the buffer in place, so it must be applied only once. Lines
			// appended after rendering are never filtered.
			if (mHasRendered) return;

			for (int i = 0; i < mBuf.Count; i++)
			{
				// A null filter throws here; unlike other templates, this one does not check for
				// null.
				mBuf[i] = filter(mBuf[i]);
			}

			mHasRendered = true;
		}

		/// <summary>
		/// Return the rendered source
		/// </summary>
		/// <returns>Result</returns>

		public override string[] GetResult()
		{
			return mBuf.ToArray();
		}

		/// <summary>
		/// Returns whether the source has been rendered
		/// </summary>
		/// <returns>true: rendered</returns>

		public override bool IsRendered()
		{
			return mHasRendered;
		}
	}
}
