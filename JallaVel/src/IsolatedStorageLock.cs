/*
 * Exposes one shared static read-only string for other code to reference.
 */
using System;

namespace JallaVel
{
    public class IsolatedStorageLock
    {
        public static readonly string ISOLATED_STORAGE_SETTINGS_LOCK = String.Empty;
    }
}
