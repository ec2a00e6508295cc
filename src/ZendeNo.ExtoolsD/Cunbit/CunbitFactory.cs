/*
 * Creates a built-in function object from an underscore-separated name by reflection, and returns
 * null when no matching class exists.
 */
using System;
using System.Runtime.InteropServices;

namespace ZendeNo.ExtoolsD.Cunbit {
	/// <summary>
	/// ファンクションをTypeから取得
	/// </summary>
	class CunbitFactory {
		public static AbstractCunbit getInstance(String name) {
			AbstractCunbit cunbit = null;

			String[] splitName = name.Split('_');
			String className = "";

			// Each part goes through XoopsUtils.Ucfirst and is joined with no separator, then
			// "Cunbit" is appended.
			foreach (String str in splitName) {
				className += XoopsUtils.Ucfirst(str);
			}

			className += "Cunbit";

			Type type = null;
			try {
				// Without an assembly name, Type.GetType searches only the calling assembly and
				// the core library.
				type = Type.GetType(typeof(CunbitFactory).Namespace + "." + className);
			} catch (TypeLoadException) {
				return cunbit;
			}

			if (type == null) {
				return cunbit;
			}

			cunbit = (AbstractCunbit)Activator.CreateInstance(type);

			return cunbit;
		}
	}
}
