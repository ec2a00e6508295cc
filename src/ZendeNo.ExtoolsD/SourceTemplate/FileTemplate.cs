using System;
using System.Collections.Generic;
using System.IO;

namespace ZendeNo.ExtoolsD.SourceTemplate {
	/// <summary>
	/// File template
	/// </summary>
	
	public class FileTemplate : AbstractFileTemplate, ITemplateRenderable, ITemplateLoadable {
		private List<ClassTemplate> mClass;
		private List<ITemplateRenderable> mHeader;
		private List<ITemplateRenderable> mTemplateList;
		private BlockTemplate mCurrentBlock;

		/// <summary>
		/// Package name
		/// </summary>

		public string Package;
		/// <summary>
		/// Is it a guard
		/// </summary>

		public bool IsGuard;
		/// <summary>
		/// Header template
		/// </summary>

		public ITemplateRenderable[] Header {
			get {
				return mHeader.ToArray();
			}
		}

		/// <summary>
		/// Summary
		/// </summary>

		public string Brief;

		private bool mHasRendered;
		private string[] mRenderedBuffer;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="package">Package name</param>
		/// <param name="filename">Filename</param>

		public FileTemplate(string package, string filename) {
			Package = package;
			Filename = filename;
			IsGuard = false;
			mHeader = new List<ITemplateRenderable>();
			mClass = new List<ClassTemplate>();
			mTemplateList = new List<ITemplateRenderable>();
			mCurrentBlock = null;
		}

		/// <summary>
		/// Add a require_once function template file
		/// </summary>
		/// <param name="filepath">File path</param>

		public void AddRequireFile(string filepath) {
			RequireOnceTemplate instance = new RequireOnceTemplate(filepath);
			AddHearder(instance);
		}

		/// <summary>
		/// Add a require_once function template file
		/// </summary>
		/// <param name="constpath">Concatenated path</param>
		/// <param name="file">File name</param>

		public void AddRequireFile(string constpath, string file) {
			RequireOnceTemplate instance = new RequireOnceTemplate(constpath, file);
			AddHearder(instance);
		}

		/// <summary>
		/// Add a header
		/// </summary>
		/// <param name="block">Block</param>

		public void AddHearder(ITemplateRenderable block) {
			mHeader.Add(block);
		}

		/// <summary>
		/// Add a class
		/// </summary>
		/// <param name="instance">Class</param>

		public void AddClass(ClassTemplate instance) {
			// A class goes into both lists: mClass supplies its header lines, and mTemplateList
			// supplies its position in the body.
			mTemplateList.Add(instance);
			mClass.Add(instance);
		}

		/// <summary>
		/// Add a block
		/// </summary>
		/// <param name="instance">Block</param>
		
		public void AddBlock(BlockTemplate instance) {
			mTemplateList.Add(instance);
			mCurrentBlock = null;
		}

		/// <summary>
		/// Append the given lines to the final block
		/// </summary>
		/// <param name="line">Line</param>
		
		public void AppendCode(string line) {
			if (mCurrentBlock == null) {
				mCurrentBlock = new BlockTemplate();
				mTemplateList.Add(mCurrentBlock);
			}
			mCurrentBlock.AddCode(line);
		}

		/// <summary>
		/// Append a line feed
		/// </summary>
		
		public void AppendBreak() {
			if (mCurrentBlock != null) {
				mCurrentBlock = new BlockTemplate();
				mTemplateList.Add(mCurrentBlock);
			}
		}

		/// <summary>
		/// Create a class
		/// </summary>
		/// <param name="className">Class name</param>
		/// <param name="baseClassName">Base class name</param>
		/// <returns>Class</returns>
		
		public ClassTemplate CreateClass(string className, string baseClassName) {
			ClassTemplate instance = new ClassTemplate(className, baseClassName);
			AddClass(instance);
			return instance;
		}

		/// <summary>
		/// Render the source
		/// </summary>

		public override void Render() {
			Render(null);
		}

		/// <summary>
		/// Render the source
		/// </summary>
		/// <param name="filter">Filter</param>
		
		public override void Render(TemplateRenderFilter filter) {
			List<string> lines = new List<string>();

			List<string> headers = new List<string>();
			// The file starts with the PHP open tag and a doc block. The guard line, when enabled,
			// makes the file exit when it is not loaded through XOOPS_ROOT_PATH.
			headers.Add("<?php");
			headers.Add("/**");
			headers.Add(" * @file");
			if (Brief != null) {
				headers.Add(" * @brief " + Brief);
			}
			headers.Add(" * @package " + Package);
			headers.Add(" * @version $Id$");
			headers.Add(" */");
			headers.Add("");
			if (IsGuard) {
				headers.Add("if (!defined('XOOPS_ROOT_PATH')) exit();");
				headers.Add("");
			}
			foreach (string line in headers) {
				if (filter != null) {
					lines.Add(filter(line));
				} else {
					lines.Add(line);
				}
			}

			// The file's own headers, such as require_once lines, come before all class headers
			// and bodies, followed by one empty line.
			if (mHeader.Count > 0) {
				foreach (ITemplateRenderable line in mHeader) {
					line.Render(filter);
					foreach (string s in line.GetResult()) {
						lines.Add(s);
					}
				}
				lines.Add("");
			}

			// The headers of the classes are output before the classes
			bool hasClassHeader = false;
			foreach (ClassTemplate classTemplate in mClass) {
				foreach (ITemplateRenderable line in classTemplate.Header) {
					// Class headers are rendered without the filter, unlike the rest of the file.
					// The empty line is added only if at least one line came out.
					line.Render();
					foreach (string s in line.GetResult()) {
						lines.Add(s);
						hasClassHeader = true;
					}
				}
			}
			if (hasClassHeader) {
				lines.Add("");
			}

			// Each body template is followed by an empty line, and the file ends with the PHP
			// closing tag.
			foreach (ITemplateRenderable block in mTemplateList) {
				block.Render(filter);
				foreach (string s in block.GetResult()) {
					lines.Add(s);
				}
				lines.Add("");
			}
			lines.Add("?>");

			mHasRendered = true;
			mRenderedBuffer = lines.ToArray();
		}

		/// <summary>
		/// Return the rendered code
		/// </summary>
		/// <returns>Result</returns>

		public override string[] GetResult() {
			if (mHasRendered) {
				return mRenderedBuffer;
			}
			return new string[0];
		}

		/// <summary>
		/// Returns whether the source has been rendered
		/// </summary>
		/// <returns>true: rendered</returns>

		public override bool IsRendered() {
			return mHasRendered;
		}

		/// <summary>
		/// Read and set
		/// </summary>
		/// <param name="filepath">Filepath</param>
		/// <param name="logger">Logger</param>
		/// <returns>Success/Failure</returns>

		public bool Load(string filepath, Logger logger) {
			FileStream st;
			try {
				st = new FileStream(filepath, FileMode.Open, FileAccess.Read);
			} catch (Exception e) {
				if (logger != null) {
					logger.AddError(e.Message);
					return false;
				} else {
					// With no logger, the error reaches the caller as an exception instead of a
					// false result.
					throw e;
				}
			}



			StreamReader stream = new StreamReader(st);
			while (!stream.EndOfStream) {
				// Every line read from the file is added to the current implicit block, which
				// makes the file's contents part of the rendered body.
				this.AppendCode(stream.ReadLine());
			}
			stream.Close();
			st.Close();

			return true;
		}

		/// <summary>
		/// Read and set
		/// </summary>
		/// <param name="filepath">Filepath</param>
		/// <returns>Success/Failure</returns>
		
		public bool Load(string filepath) {
			return this.Load(filepath, null);
		}
	}
}
