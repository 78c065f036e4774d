/*
 * Deletes one value under HKEY_LOCAL_MACHINE and sorts the outcome into four results for the
 * caller.
 */
using Microsoft.Win32;

namespace IbspPatch
{
    class Reg
    {
        public enum DeleteValueResult
        {
            Success,
            UnknownError,
            KeyNotFound,
            ValueNotFound,
        }

        public static DeleteValueResult DeleteValue( string keyName, string valueName )
        {
            DeleteValueResult result;
            try
            {
                // The key is opened writable, which needs administrator rights; a denied open
                // throws and lands in UnknownError. Registry.LocalMachine uses the process's
                // default registry view.
                using ( RegistryKey key = Registry.LocalMachine.OpenSubKey( keyName, true ) )
                {
                    if ( key == null )
                        return DeleteValueResult.KeyNotFound;

                    key.DeleteValue( valueName );
                }

                result = DeleteValueResult.Success;
            }
            catch ( System.ArgumentException )
            {
                result = DeleteValueResult.ValueNotFound;
            }
            catch ( System.Exception )
            {
                result = DeleteValueResult.UnknownError;
            }
            return result;
        }
    }
}
