/*
 * Turns photometry data into IPhotometryData, reading either from a file path or from an in-memory
 * byte array. Each call gets a fresh parser from the injected factory in LorReturnMode.Fallback
 * and parses with Validate.None and the same fixed remaining arguments. A lazily created shared
 * instance uses the shared factory.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Import.Enums;
using System.IO;
using System.Threading;

namespace LuminaireDataTools.Impl
{
    public sealed class PhotometryLoader : Abstracts.IPhotometryLoader
    {
        private static readonly SemaphoreSlim DefaultInstanceLock = new SemaphoreSlim(1, 1);

        private static Abstracts.IPhotometryLoader? _defaultInstance;

        private readonly Abstracts.IPhotometrySuiteFactory _factory;

        public static Abstracts.IPhotometryLoader DefaultInstance
        {
            get
            {
                // The unlocked check lets later calls skip the semaphore, and the locked ??= keeps
                // threads that raced here on one instance.
                if (_defaultInstance != null)
                {
                    return _defaultInstance;
                }

                try
                {
                    DefaultInstanceLock.Wait();
                    return _defaultInstance ??= new PhotometryLoader(PhotometrySuiteFactory.DefaultInstance);
                }
                finally
                {
                    DefaultInstanceLock.Release();
                }
            }
        }

        public PhotometryLoader(Abstracts.IPhotometrySuiteFactory factory)
        {
            _factory = factory;
        }

        public IPhotometryData CreatePhotometryData(string file)
        {
            // Each call gets a new parser, so no parser state carries over between calls.
            var parser = _factory.CreatePhotometryParser(LorReturnMode.Fallback);
            return parser.Parse(file, Validate.None, false, 0.05);
        }

        public IPhotometryData CreatePhotometryData(byte[] data)
        {
            // The using declaration disposes the stream when the method exits, after Parse has
            // returned its result.
            using var stream = new MemoryStream(data);

            var parser = _factory.CreatePhotometryParser(LorReturnMode.Fallback);
            return parser.Parse(stream, Validate.None, false, 0.05);
        }
    }
}
