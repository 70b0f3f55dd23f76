using System;
using System.Reflection;

namespace TORTEZA.WriterManager
{
	/// <summary>
	/// Creates writer plug-ins.
	/// </summary>
	public class WriterManager
	{
		/// <summary>
		/// Loads the assembly at p_AssemblyPath and creates its class p_FactoryClassName with the
		/// constructor taking p_AdditionalParameters.
		/// </summary>
		public object GetWriter(string p_AssemblyPath, string p_FactoryClassName, object[] p_AdditionalParameters)
		{
			Assembly l_objAssembly = Assembly.LoadFrom(p_AssemblyPath);
			return Activator.CreateInstance(l_objAssembly.GetType(p_FactoryClassName, true), p_AdditionalParameters);
		}
	}
}
