/*
 * Declares registry access within one hive (BaseKey) below RootKey, where a value is addressed by
 * a subkey and a value name (attr). Typed setters and getters for strings, integers and bytes sit
 * beside untyped GetValue, SetValue and an indexer.
 */
using System;

namespace Drareno.Services.Persistence
{
	/// <summary>
	/// Values below the root key of one registry hive.
	/// </summary>
	public interface IRegistryService
	{
		object this[String key, String attr] { get; set; }

		BaseKey BaseKey { get; }
		String RootKey { get; }

		void SetString(String key, String attr, String val);
		void SetInteger(String key, String attr, int val);
		void SetBytes(String key, String attr, byte[] val);
		void SetValue(String key, String attr, Object val);

		String GetString(String key, String attr);
		int GetInteger(String key, String attr);
		byte[] GetBytes(String key, String attr);
		Object GetValue(String key, String attr);
	}
}
