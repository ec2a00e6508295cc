using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/// <summary>
	/// Block
	/// </summary>
	
	public class BlockTemplate : ITemplateRenderable
	{
		List<string> mLine;

		bool mHasRendered;
		string[] mRendereredBuffer;

		/// <summary>
		/// Constructor
		/// </summary>
		
		public BlockTemplate()
		{
			mLine = new List<string>();
		}

		/// <summary>
		/// Add code
		/// </summary>
		/// <param name="code">Code</param>
		
		public void AddCode(string code)
		{
			mLine.Add(code);
		}

		/// <summary>
		/// Render the source
		/// </summary>

		public void Render()
		{
			Render(null);
		}
		/// <summary>
		/// Render the source
		/// </summary>
		/// <param name="filter">Filter</param>
		
		public void Render(TemplateRenderFilter filter)
		{
			// Builds a new buffer on each call, so rendering again picks up lines added since the
			// last render.
			mRendereredBuffer = new string[mLine.Count];

			for (int i = 0; i < mLine.Count; i++)
			{
				if (filter != null)
				{
					mRendereredBuffer[i] = filter(mLine[i]);
				}
				else
				{
					mRendereredBuffer[i] = mLine[i];
				}
			}

			mHasRendered = true;
		}

		/// <summary>
		/// Return the rendered code
		/// </summary>
		/// <returns>Result</returns>

		public string[] GetResult()
		{
			// Returns null until Render has been called. Callers that iterate over the result must
			// render first.
			return mRendereredBuffer;
		}
	}
}
