// Stand-in for the Unity engine: Shader (a name; every shader asked for exists).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
				shaders[name] = s = new Shader { name = name };
			return s;
		}
	}
}
