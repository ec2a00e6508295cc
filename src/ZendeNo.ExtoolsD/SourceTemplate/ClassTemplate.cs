/*
 * Builds class source as lines. Properties and child templates are collected, then Render writes
 * the class line with an optional extends, and every property's and child's lines indented by a
 * tab. A blank line follows the fields, blank lines separate children, and a brace closes the
 * class. GetResult returns the lines of the last Render, or an empty array before any Render.
 * Header holds require-once templates, which Render does not write.
 */
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/**
	 * 	@class	ClassTemplate
	 * 	@date	2007-04-11
	 *  @note	using TemplateRenderFilter
	 */
	public class ClassTemplate : ITemplateRenderable
	{
		public string ClassName;
		public string BaseClassName;
		/// <summary>
		/// When set, GetClassName puts XoopsUtils.Ucfirst of it and "_" before ClassName.
		/// </summary>
		public string Namespace;

		// template
		private List<AbstractPropertyTemplate>	mPropertyList;
		private List<ITemplateRenderable>		mChildTemplateList;

		// header
		private List<ITemplateRenderable> mHeader;

		// result
		private bool			mHasRendered;
		/// <summary>
		/// Filled by Render and returned by GetResult once mHasRendered is true.
		/// </summary>
		private string[]		mRendredBuffer;

		public ITemplateRenderable[] Header
		{
			get{return this.mHeader.ToArray();}
		}

		public ClassTemplate (string className)
			: this (className, null) { }

		public ClassTemplate (string className, string baseClassName)
		{
			this.ClassName = className;
			this.BaseClassName = baseClassName;

			mPropertyList = new List<AbstractPropertyTemplate> ();
			mChildTemplateList = new List<ITemplateRenderable> ();

			mHeader = new List<ITemplateRenderable> ();
		}

		public void AddRequireFile (string filepath)
		{
			RequireOnceTemplate fileTemplate = new RequireOnceTemplate (filepath);
			mHeader.Add(fileTemplate);
		}

		public void AddRequireFile (string constpath, string file)
		{
			RequireOnceTemplate fileTemplate = new RequireOnceTemplate (constpath, file);
			mHeader.Add(fileTemplate);
		}
		
		public string GetClassName()
		{
			if (this.Namespace != null)
			{
				return XoopsUtils.Ucfirst(this.Namespace) + "_" + this.ClassName;
			}
			else
			{
				return this.ClassName;
			}
		}

		//
		// member
		//

		/**
		 * Add property
		 */
		public void AddProperty(string name, string value)
		{
			PropertyTemplate pr = new PropertyTemplate (name, value);
			mPropertyList.Add(pr);
		}

		public void AddProperty(AbstractPropertyTemplate property)
		{
			mPropertyList.Add (property);
		}
		
		//
		// method
		//
		/**
		 * Add private method.
		 */
		public void AddMethod(MethodTemplate instance)
		{
			mChildTemplateList.Add(instance);
		}

		public MethodTemplate CreateMethod (bool isRef, string name, string signature)
		{
			MethodTemplate m = new MethodTemplate (isRef, name, signature);
			this.AddMethod (m);
			return m;
		}

		public void Render ()
		{
			this.Render(null);
		}

		/// <summary>
		/// The filter goes to every property and child; the class line and braces are not passed
		/// through it.
		/// </summary>
		public void Render (TemplateRenderFilter filter)
		{
			// class header
			var result = new List<string>();
			if (this.BaseClassName != null)
			{
				result.Add("class " + this.GetClassName() + " extends " + this.BaseClassName);
				result.Add("{");
			}
			else
			{
				result.Add("class " + this.GetClassName());
				result.Add("{");
			}

			bool hasField = false;
			foreach (AbstractPropertyTemplate f in mPropertyList)
			{
				f.Render(filter);
				foreach (string line in f.GetResult())
				{
					result.Add("\t" + line);
					// Set only when some property yields at least one line, so no blank line
					// follows an empty field list.
					hasField = true;
				}
			}

			if (hasField)
			{
				result.Add("");
			}
			
			for (int i = 0; i < mChildTemplateList.Count; i++)
			{
				mChildTemplateList[i].Render(filter);
				foreach (string s in mChildTemplateList[i].GetResult())
				{
					result.Add("\t" + s);
				}

				// A blank line goes between children but not after the last one.
				if (i + 1 != mChildTemplateList.Count)
				{
					result.Add("");
				}
			}

			// class footer
			result.Add("}");

			// Each Render rebuilds from scratch, so members added later show up on the next call.
			this.mHasRendered = true;
			mRendredBuffer = result.ToArray();
		}

		public string[] GetResult()
		{
			if (this.mHasRendered)
			{
				return this.mRendredBuffer;
			}
			else
			{
				return new string[]{};
			}
		}
	}
}
