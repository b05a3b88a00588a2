using UnityEngine;

namespace I2.Loc
{
	#region Interfaces

	/// <summary>
	/// Used to create custom scripts that provide custom parameters to be use when localizing texts.
	/// </summary>
	/// 
	/// <example>
	/// If using a text with a parameter like: "You have {[MyDefinedParameter]} gold",
	/// this interface is to provide a callback that will be called to return
	/// the value of MyDefinedParameter
	/// </example>
	
	public interface ILocalizationParamsManager
	{
		/// <summary>
		/// Returns the value for a named parameter found in text such as {[Name]}.
		/// </summary>
		string GetParameterValue( string Param);
	}

	#endregion
}
