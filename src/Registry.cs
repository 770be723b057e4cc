using System;
using Microsoft.Win32;

namespace MagiSN
{
	public class Registry
	{
		private const string AppKey = @"Software\Welvidor Oy";
		
		public Registry()
		{
		}
		
		/// <summary>
		/// Gets language id from registry
		/// </summary>
		/// <returns>The language id.</returns>
		public int GetLanguageId()
		{
			// Falls back to 1512 when neither the user nor the machine key holds the value.
			return GetInt("MagiCAD", "InterfaceLng", 1512);
		}
		
		/// <summary>
		/// Gets the string from registry.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="keyName">The registry key name.</param>
		/// <param name="valueName">The entry value name.</param>
		/// <param name="defValue">The default value if entry not found.</param>
		public string GetString(string keyName, string valueName, string defValue)
		{
			// A value of another registry type, such as a DWORD, also yields defValue.
			return GetObject(keyName, valueName, defValue) as string ?? defValue;
		}
		
		/// <summary>
		/// Sets the string to registry.
		/// </summary>
		/// <returns>If the value was successfully set.</returns>
		/// <param name="keyName">The registry key name.</param>
		/// <param name="valueName">The entry value name.</param>
		/// <param name="value">The value to be set.</param>
		public bool SetString(string keyName, string valueName, string value)
		{
			return SetObject(keyName, valueName, value);
		}
		
		/// <summary>
		/// Gets the int value from registry.
		/// </summary>
		/// <returns>The integer value.</returns>
		/// <param name="keyName">The registry key name.</param>
		/// <param name="valueName">The entry value name.</param>
		/// <param name="defValue">The default value if entry not found.</param>
		public int GetInt(string keyName, string valueName, int defValue)
		{
			return GetObject(keyName, valueName, defValue) as int? ?? defValue;
		}
		
		/// <summary>
		/// Sets the int to registry.
		/// </summary>
		/// <returns>If the value was successfully set.</returns>
		/// <param name="keyName">The registry key name.</param>
		/// <param name="valueName">The entry value name.</param>
		/// <param name="value">The value to be set.</param>
		public bool SetInt(string keyName, string valueName, int value)
		{
			return SetObject(keyName, valueName, value);
		}
		
		/// <summary>
		/// Gets the app key from registry.
		/// </summary>
		/// <returns>The app key.</returns>
		/// <param name="hkey">Hkey.</param>
		/// <param name="keyName">The registry key name.</param>
		public string GetAppKeyName(string hkey, string keyName)
		{
			// E.g. (null, "MagiCAD") gives "HKEY_CURRENT_USER\" + AppKey + "\MagiCAD"; a keyName
			// starting with "HKEY_" is taken as a full path and hkey is ignored.
			if(string.IsNullOrEmpty(hkey))
			{
				hkey = "HKEY_CURRENT_USER";
			}
			if(string.IsNullOrEmpty(keyName))
			{
				return hkey + @"\" + AppKey;
			}
			if(keyName.StartsWith("HKEY_"))
			{
				return keyName;
			}
			else
			{
				return hkey + @"\" + AppKey + @"\" + keyName;
			}			
		}
		
		private object GetObject(string keyName, string valueName, object defValue)
		{
			string key = GetAppKeyName("HKEY_CURRENT_USER", keyName);
			if(key == null)
			{
				return defValue;
			}
			try
			{
				// GetValue returns null only when the key itself is missing; a missing value under
				// an existing key returns defValue. So the machine-wide key is read only when the
				// user key is absent.
				object value = Microsoft.Win32.Registry.GetValue(key, valueName, defValue);
				if(value != null)
				{
					return value;
				}
				key = GetAppKeyName("HKEY_LOCAL_MACHINE", keyName);
				if(key != null)
				{
					value = Microsoft.Win32.Registry.GetValue(key, valueName, defValue);
					if(value != null)
					{
						return value;
					}
				}
			}
			catch(Exception)
			{
			}			
			return defValue;
		}
		
		private bool SetObject(string keyName, string valueName, object value)
		{
			string key = GetAppKeyName("HKEY_CURRENT_USER", keyName);
			if(key == null)
			{
				return false;
			}
			try
			{
				// SetValue creates the key if it is missing, and stores an int as a DWORD.
				Microsoft.Win32.Registry.SetValue(key, valueName, value);
			}
			catch(Exception)
			{
				return false;	
			}
			return true;
		}
	}
}
