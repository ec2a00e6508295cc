/*
 * Renders PHP var declarations, each line optionally passed through a filter. A scalar property
 * becomes one line, and an array property becomes one line per entry plus an opening and a closing
 * line.
 */
using System;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.SourceTemplate
{
	public class PropertyTemplate : AbstractPropertyTemplate
	{
		public string Value;
		private string[] mBuf;
		
		public PropertyTemplate(string name, string value)
		{
			this.Name = name;
			this.Value = value;
		}
		
		public override void Render()
		{
			mBuf = new string[1];
			// Value is inserted verbatim, so a string needs its own quotes. For example, name
			// "table" with value "'users'" gives var $table = 'users';.
			mBuf[0] = "var $" + this.Name + " = " + Value + ";";
		}
		
		public override void Render(TemplateRenderFilter filter)
		{
			mBuf = new string[1];
			mBuf[0] = "var $" + this.Name + " = " + Value + ";";
			if (filter != null) {
				mBuf[0] = filter(mBuf[0]);
			}
		}
		
		public override string[] GetResult()
		{
			// Returns the line from the last Render call, or null if Render has not run.
			return mBuf;
		}
	}
	
	/// <summary>
	/// ハッシュ配列用のプロパティテンプレート。
	/// </summary>
	public class HashmapPropertyTemplate : AbstractPropertyTemplate
	{
		private Dictionary<string,string> mValues;
		private string[] mBuf;
		private bool mHasRendered;
		
		public HashmapPropertyTemplate(string name)
		{
			this.Name = name;
			mValues = new Dictionary<string,string>();
		}
		
		public void Add(string key, string value)
		{
			mValues.Add(key,value);
		}
		
		public override void Render()
		{
			this.Render(null);
		}
		
		public override void Render(TemplateRenderFilter filter)
		{
			// Rendering happens only once; entries added later, or a different filter on a later
			// call, do not change the result.
			if (mHasRendered) {
				return;
			}
			mHasRendered = true;

			List<string> ss = new List<string>();

			ss.Add("var $" + Name + " = array(");
			int count = 0;
			foreach (string key in mValues.Keys) {
				count += 1;
				// Only the last entry lacks a trailing comma. For example, entries 'a' => 1 and
				// 'b' => 2 give a tab and 'a' => 1, then a tab and 'b' => 2.
				if (count == mValues.Count) {
					ss.Add(string.Format("\t{0} => {1}" ,key, mValues[key]));
				} else {
					ss.Add(string.Format("\t{0} => {1}," ,key, mValues[key]));
				}
			}
			ss.Add(");");

			mBuf = new string[ss.Count];
			for (int i=0; i<ss.Count; i++) {
				if (filter == null) {
					mBuf[i] = ss[i];
				} else {
					mBuf[i] = filter(ss[i]);
				}
			}
		}
		
		public override string[] GetResult()
		{
			if (!mHasRendered) {
				this.Render();
			}
			return mBuf;
		}
	}
}
