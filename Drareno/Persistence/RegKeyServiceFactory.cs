/*
 * A shared factory keeps at most one registry service per BaseKey value and creates each on first
 * request.
 */
using System;
using Drareno.Services.Persistence;
using Drareno.Services.Log;
using Drareno.Logging;

namespace Drareno.Persistence
{
	internal class RegKeyServiceFactory : IRegistryServiceFactory
	{
        internal static IRegistryServiceFactory Instance
        {
            get { return _instance; }
        }

        private RegKeyServiceFactory()
        {
            // The cache has one slot per BaseKey name, so the enum values must run from 0 without
            // gaps.
            _services = new IRegistryService[Enum.GetNames(typeof(BaseKey)).Length];
        }

        public IRegistryService CreateRegistryService(BaseKey key)
        {
            // The lock makes sure concurrent first requests for a key create only one instance and
            // all get the same one back.
            lock (this)
            {
                int i = (int)key;
                if (_services[i] == null)
                {
                    _services[i] = new RegKeyService((int)key);
                }
                return _services[i];
            }
        }

        private IRegistryService[] _services;

        private static RegKeyServiceFactory _instance = new RegKeyServiceFactory();
    }
}
