/*
 * Checks and edits HKLM registry keys that point an unknown-file-extension handler at the launcher
 * executable returned by cGlobal. Each method picks two key names through the encoded string
 * lookup, formats them into a key path and works on each in turn. Add saves the key's existing
 * default command under a product-named value and then points the default at the launcher. Remove
 * restores the default from that saved value. On Windows 8 or later, both also move one named
 * value to another name. Errors are written to the log through CUtils rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine.Utils;
using static tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe;
using U6TWTosDmB1T0huS4Kyg;

namespace ScanEngine.Core
{
	public class cFileHelper
	{
		public bool CheckCompatibilty()
		{
			// The result depends only on whether the launcher file exists. The Windows version
			// call beside it does not affect the return value.
			bool result = true;
			if (!File.Exists(cGlobal.GetAsulaunchExecutableFilePath()))
			{
				result = false;
			}
			this.oUtils.IsWindows8OrAbove();
			return result;
		}

		public cFileHelper()
		{
			FT0MUGsDPEsJ4oSoJYhc.p3hsXdgeLHC();
			this.oUtils = new CUtils();
		}

		public bool CheckIfFileHelperExists()
		{
			bool result = true;
			string[] array = new string[]
			{
				EMTsF2yiTkU(~-1444363799 ^ 1442928242),
				EMTsF2yiTkU(-1704318935 ^ -1703133091)
			};
			try
			{
				// A key that does not exist counts as passing. Only an existing key whose default
				// value lacks the launcher path sets the result to false and ends the loop.
				for (int i = 0; i < array.Length; i++)
				{
					RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(string.Format(EMTsF2yiTkU(774385564 ^ 775833370), array[i]), true);
					if (registryKey != null)
					{
						// Both strings are lowercased, so a path that differs only in case still
						// matches.
						if (!Convert.ToString(registryKey.GetValue(string.Empty, string.Empty)).ToLower().Contains(cGlobal.GetAsulaunchExecutableFilePath().ToLower()))
						{
							result = false;
							registryKey.Close();
							break;
						}
						registryKey.Close();
					}
				}
			}
			catch (Exception ex)
			{
				// Opening for write can throw when the process lacks rights. The catch logs the
				// error, and the method returns whatever result was reached before it.
				this.oUtils.WriteToFile(string.Format(EMTsF2yiTkU(unchecked(-1641426846 - -2138110035) ^ 495755371), this, ex.Message));
			}
			return result;
		}

		public void AddUnknownFileExtEntry()
		{
			string[] array = null;
			if (this.oUtils.IsWindows8OrAbove())
			{
				array = new string[]
				{
					EMTsF2yiTkU(-1704318935 ^ -1703133107),
					EMTsF2yiTkU(-188869443 ^ -190284403)
				};
			}
			else
			{
				array = new string[]
				{
					EMTsF2yiTkU(unchecked(898872283 - 1172482061) ^ -274242646),
					EMTsF2yiTkU(-1908265897 >> 2 ^ -477699231)
				};
			}
			try
			{
				// Nothing is written unless the launcher file exists.
				if (File.Exists(cGlobal.GetAsulaunchExecutableFilePath()))
				{
					for (int i = 0; i < array.Length; i++)
					{
						try
						{
							// The key is created and seeded only when it is absent, so existing
							// keys keep their values in this step. The inner try lets a failure
							// here fall through to the second stage for the same key.
							bool flag3 = Registry.LocalMachine.OpenSubKey(string.Format(EMTsF2yiTkU(unchecked(-(216454540)) ^ -217103576), array[i])) == null;
							if (flag3)
							{
								RegistryKey registryKey = Registry.LocalMachine.CreateSubKey(string.Format(EMTsF2yiTkU(267519511 >> 4 ^ 15288637), array[i]));
								if (registryKey != null)
								{
									registryKey.SetValue(EMTsF2yiTkU(1982643503 ^ 1983566987), EMTsF2yiTkU(unchecked(934471034 + 1307833309) ^ -2052018017));
									bool flag5 = array[i] == EMTsF2yiTkU(-1462990784 ^ -1462050764);
									if (flag5)
									{
										registryKey.SetValue(EMTsF2yiTkU(-1604504848 ^ -1605674200), "");
									}
									registryKey.CreateSubKey(EMTsF2yiTkU(-154228395 >> 6 ^ -3321005));
								}
							}
						}
						catch (Exception ex)
						{
							this.oUtils.WriteToFile(string.Format(EMTsF2yiTkU(514275997 ^ 514936981), this, ex.Message));
						}
						RegistryKey registryKey2 = Registry.LocalMachine.OpenSubKey(string.Format(EMTsF2yiTkU(109831030 ^ 110988272), array[i]), true);
						if (registryKey2 != null)
						{
							// The current default is saved under the product-named value only when
							// no such value exists yet. Repeated calls therefore keep the first
							// saved command rather than the launcher path written below.
							bool flag7 = registryKey2.GetValue(cGlobal.GetProductNameFromDesc() + EMTsF2yiTkU(288069740 ^ 289272372)) == null;
							if (flag7)
							{
								string text = Convert.ToString(registryKey2.GetValue(string.Empty));
								// When the key has no default command, a fallback string is built
								// from a file in the 32-bit system folder and another in the
								// system folder, and that string is saved instead.
								if (string.IsNullOrEmpty(text))
								{
									string path = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEMX86), EMTsF2yiTkU(unchecked(-(-1674980172)) ^ 1673543976));
									string path2 = Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM), EMTsF2yiTkU(774385564 ^ 775832860));
									text = string.Format(EMTsF2yiTkU(1514291531 >> 6 ^ 25125791), path, path2);
								}
								registryKey2.SetValue(cGlobal.GetProductNameFromDesc() + EMTsF2yiTkU(1307930628 ^ 1306729052), text);
							}
							// On Windows 8 or later, if the named value exists, its data is copied
							// to another name and the original is removed. Remove repeats this
							// same move.
							bool flag9 = this.oUtils.IsWindows8OrAbove() && registryKey2.GetValue(EMTsF2yiTkU(2038901960 << 4 ^ -1738234290)) != null;
							if (flag9)
							{
								registryKey2.SetValue(EMTsF2yiTkU(-2097149043 ^ -2095685251), registryKey2.GetValue(EMTsF2yiTkU(unchecked(-1641426846 - -2138110035) ^ 495755899), string.Empty));
								registryKey2.DeleteValue(EMTsF2yiTkU(unchecked(1493040758 + -1578862481) ^ -84665301));
							}
							// The default value is written on every call that reaches this point,
							// pointing at the launcher path plus a fixed suffix.
							registryKey2.SetValue(string.Empty, cGlobal.GetAsulaunchExecutableFilePath() + EMTsF2yiTkU(1799332851 ^ 1797900521));
							registryKey2.Close();
						}
					}
				}
			}
			catch (Exception ex2)
			{
				this.oUtils.WriteToFile(string.Format(EMTsF2yiTkU(-1725786619 >> 3 ^ -214812472), this, ex2.Message));
			}
		}

		/// <summary>
		/// Restores each key's default value from the product-named value. The saved value itself
		/// is left in place, so a later Add finds it and keeps it.
		/// </summary>
		public void RemoveUnknownFileExtEntry()
		{
			string[] array = null;
			if (this.oUtils.IsWindows8OrAbove())
			{
				array = new string[]
				{
					EMTsF2yiTkU(1832777025 ^ 1831574821),
					EMTsF2yiTkU(unchecked(-(1959336428)) ^ -1960800476)
				};
			}
			else
			{
				array = new string[]
				{
					EMTsF2yiTkU(-1049262775 ^ -1050415827),
					EMTsF2yiTkU(-2097149043 ^ -2095684615)
				};
			}
			try
			{
				for (int i = 0; i < array.Length; i++)
				{
					RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(string.Format(EMTsF2yiTkU(94925626 ^ 96345020), array[i]), true);
					if (registryKey != null)
					{
						bool flag3 = registryKey.GetValue(cGlobal.GetProductNameFromDesc() + EMTsF2yiTkU(unchecked(1817516439 - -141108119) ^ 1957189494)) != null;
						if (flag3)
						{
							registryKey.SetValue(string.Empty, registryKey.GetValue(cGlobal.GetProductNameFromDesc() + EMTsF2yiTkU(1832777025 ^ 1831575321)));
						}
						else
						{
							// When no saved value exists, the default is left as it is and only a
							// log entry naming the key and the missing value is written.
							this.oUtils.WriteToFile(string.Format(EMTsF2yiTkU(883198627 ^ 118107613 ^ 867748924), this, array[i], cGlobal.GetProductNameFromDesc() + EMTsF2yiTkU(-1562254850 ^ -1560835162)));
						}
						bool flag4 = this.oUtils.IsWindows8OrAbove() && registryKey.GetValue(EMTsF2yiTkU(2082896905 ^ 2083526393)) != null;
						if (flag4)
						{
							registryKey.SetValue(EMTsF2yiTkU(1652372514 ^ 1651203820), registryKey.GetValue(EMTsF2yiTkU(-1179074638 ^ -1179724478), string.Empty));
							registryKey.DeleteValue(EMTsF2yiTkU(802986452 ^ 801829668));
						}
						registryKey.Close();
					}
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(string.Format(EMTsF2yiTkU(823452472 ^ 822249604), this, ex.Message));
			}
		}

		private CUtils oUtils;
	}
}
