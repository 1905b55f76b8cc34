/*
 * Parses M4D and M3D model files from raw bytes and finds the M3D description for a part name
 * within a parsed M4D set. Both loaders return null for null input. If any exception is thrown
 * during construction or loading, they log a warning naming the article and return null, so a
 * parse failure never reaches the caller. GetMatchingDataItemDescr also yields null when no M4D is
 * given or no data item has the name.
 */
using Landeno.Infrastructure.Logging;
using Landeno.PhotometryExport.Model;
using M3DToolBox.Abstract;
using M3DToolBox.Impl;

namespace Landeno.PhotometryExport.Import.Structure.Structure
{
    public class ModelHandler
    {
        private readonly ILogger _logger;

        public ModelHandler(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.CreateForType<ModelHandler>();
        }

        /// <summary>
        /// Accepts a ready logger instead of creating one from a factory.
        /// </summary>
        internal ModelHandler(ILogger logger)
        {
            _logger = logger;
        }

        public IM4dDescr? LoadM4DDescr(byte[] m4dFile, string articleIdentifier)
        {
            IM4dDescr? m4dDescr = null;
            if (m4dFile is not null)
            {
                try
                {
                    m4dDescr = new M4dDescr();
                    m4dDescr.LoadFile(m4dFile);
                }
                catch (Exception e)
                {
                    _logger.Warn(e, $"M4D file could not be read for article {articleIdentifier}");
                    // Drops the partly loaded instance so a failed parse returns null rather than
                    // a half-filled description.
                    m4dDescr = null;
                }
            }

            return m4dDescr;
        }

        public IM3dDescr? LoadM3DDescr(byte[] m3dFile, string articleIdentifier)
        {
            IM3dDescr? m3dDescr = null;
            if (m3dFile is not null)
            {
                try
                {
                    m3dDescr = new M3dDescr();
                    m3dDescr.LoadFile(m3dFile);
                }
                catch (Exception e)
                {
                    _logger.Warn(e, $"M3D file could not be read for article {articleIdentifier}");
                    m3dDescr = null;
                }
            }

            return m3dDescr;
        }

        /// <summary>
        /// Find the matching data item instance from the M4D contents.
        /// </summary>
        /// <param name="m4dDescr">The contents of the M4D file.</param>
        /// <param name="partName">The part name from the TM7 file.</param>
        /// <returns>The matching data item, otherwise <c>null</c>.</returns>
        public IM3dDescr? GetMatchingDataItemDescr(IM4dDescr? m4dDescr, string partName)
        {
            IM3dDescr? matchingM3dDescr = null;
            if (m4dDescr is not null)
            {
                // Names must match by exact, case-sensitive string equality. When several items
                // share the name, the first one wins.
                matchingM3dDescr = m4dDescr.DataItems.FirstOrDefault(x => x.Name == partName);
            }

            return matchingM3dDescr;
        }
    }
}
