using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.SourceTemplate {
	/// <summary>
	/// Method template
	/// </summary>
	
	public class MethodTemplate : ITemplateRenderable {
		/// <summary>
		/// Return type
		/// </summary>

		public string ReturnType;
		/// <summary>
		/// Return value is a reference or not
		/// </summary>

		public bool IsReturnRef;
		/// <summary>
		/// Function name
		/// </summary>

		public string Name;
		/// <summary>
		/// Signature
		/// </summary>

		public string Signature;


		private List<BlockTemplate> mBlockList;
		/// <summary>
		/// アクセスレベル
		/// </summary>
		
		protected AccessLevel mAccessLevel;
		private BlockTemplate mCurrentBlock;
		private bool mHasRendered;
		private string[] mRenderedBuffer;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="access">Access level</param>
		/// <param name="isRef">Is the return value a reference or not</param>
		/// <param name="name">Function name</param>
		/// <param name="signature">Signature</param>
		
		public MethodTemplate(AccessLevel access, bool isRef, string name, string signature) {
			mAccessLevel = access;
			IsReturnRef = isRef;
			Name = name;
			Signature = signature;
			mBlockList = new List<BlockTemplate>();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="isRef">Is the return value a reference or not</param>
		/// <param name="name">Function name</param>
		/// <param name="signature">Signature</param>
		public MethodTemplate(bool isRef, string name, string signature)
			: this(AccessLevel.PUBLIC, isRef, name, signature) {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="t_class">Parent class</param>
		/// <param name="access">Access level</param>
		/// <param name="isRef">Is the return value a reference or not</param>
		/// <param name="name">Function name</param>
		/// <param name="signature">Signature</param>

		public MethodTemplate(ClassTemplate t_class, AccessLevel access, bool isRef, string name, string signature) {
			// Registers with the parent class before any field is set, so the class holds this
			// method from the start.
			t_class.AddMethod(this);
			mAccessLevel = access;
			IsReturnRef = isRef;
			Name = name;
			Signature = signature;
			mBlockList = new List<BlockTemplate>();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="t_class">Parent class</param>
		/// <param name="isRef">Is the return value a reference or not</param>
		/// <param name="name">Function name</param>
		/// <param name="signature">Signature</param>
		public MethodTemplate(ClassTemplate t_class, bool isRef, string name, string signature)
			: this(t_class, AccessLevel.PUBLIC, isRef, name, signature) {
		}


		/// <summary>
		/// Add a block
		/// </summary>
		/// <param name="block">Block</param>
		
		public void AddBlock(BlockTemplate block) {
			mBlockList.Add(block);
			// Clears the current block, so the next AppendCode starts a fresh block after the
			// added one rather than writing into an earlier block.
			mCurrentBlock = null;
		}
		/// <summary>
		/// Append the given lines to the final block
		/// </summary>
		/// <param name="line">Line</param>
		
		public void AppendCode(string line) {
			// Lines written after AddBlock or AppendBreak go into a new implicit block, created
			// the first time they are needed.
			if (mCurrentBlock == null) {
				mCurrentBlock = new BlockTemplate();
				mBlockList.Add(mCurrentBlock);
			}
			mCurrentBlock.AddCode(line);
		}
		/// <summary>
		/// Append a line feed
		/// </summary>
		
		public void AppendBreak() {
			// Closes the current block by starting a new one. It does nothing when no block is
			// open, so repeated breaks do not pile up empty blocks.
			if (mCurrentBlock != null) {
				mCurrentBlock = new BlockTemplate();
				mBlockList.Add(mCurrentBlock);
			}
		}
		
		/// <summary>
		/// Create a block
		/// </summary>
		/// <returns>Block</returns>

		public BlockTemplate CreateBlock() {
			BlockTemplate block = new BlockTemplate();
			this.AddBlock(block);
			return block;
		}

		/// <summary>
		/// Render the source
		/// </summary>
		/// <param name="filter">Filter</param>

		public void Render(TemplateRenderFilter filter) {
			// Output is a doc comment carrying the access level, then the signature, then each
			// block indented by one tab, with an empty line between blocks. A "&" prefix marks a
			// function that returns a reference.
			List<string> lines = new List<string>();
			string name = IsReturnRef ? "&" + Name : Name;

			lines.Add("/**");
			lines.Add(" * @" + SourceTemplateUtils.AccessLevelToString(mAccessLevel));
			lines.Add(" */");

			lines.Add("function " + name + "(" + Signature + ")");
			lines.Add("{");

			bool bBreak = false;
			foreach(BlockTemplate block in mBlockList) {
				if(bBreak) {
					lines.Add("");
				}
				// The filter is passed to each block, but the doc comment and signature lines are
				// added unfiltered.
				block.Render(filter);
				foreach(string line in block.GetResult()) {
					lines.Add("\t" + line);
				}
				bBreak = true;
			}

			lines.Add("}");

			mHasRendered = true;
			mRenderedBuffer = lines.ToArray();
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
			// Returns an empty array until Render has been called.
			if (mHasRendered) {
				return mRenderedBuffer;
			}
			return new string[0];
		}
	}
}
