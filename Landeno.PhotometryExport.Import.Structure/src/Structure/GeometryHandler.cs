using Landeno.Ralneren.UnifiedLuminaireData;
using Landeno.PhotometryExport.Import.Abstractions;
using Landeno.PhotometryExport.Model;
using Landeno.PhotometryExport.Model.Enumerations;
using Structure;

namespace Landeno.PhotometryExport.Import.Structure.Structure
{
    /// <summary>
    /// Fills the file model's case and light-emitting sizes and shapes. Source sizes are scaled by
    /// 1000 before use, so 0.25 becomes 250.
    /// </summary>
    public class GeometryHandler
    {
        /// <summary>
        /// Main load method. Loads all geometries from <see cref="structureDto" /> into the <see cref="fileModel" />.
        /// </summary>
        /// <param name="structureDto">The baseDto information.</param>
        /// <param name="leo">The <see cref="LEO" /> light-emitting object.</param>
        /// <param name="fileModel">The generic file model;</param>
        /// <param name="useLeoShapeAsCaseShape">Use the light-emitting object shape to deduct the case type.</param>
        public void LoadGeometries(StructureDto structureDto, LEO leo, PhotometryFileModel fileModel, bool useLeoShapeAsCaseShape)
        {
            // When an M3D description is present, it supplies the case sizes. Otherwise they come
            // from the data item geometry and the article's mounting.
            if (structureDto.M3dDescr != null)
            {
                LoadM3dDescr(structureDto.DataItem, leo, structureDto.M3dDescr, fileModel, useLeoShapeAsCaseShape);
            }
            else
            {
                LoadGeometries(structureDto.DataItem, leo, fileModel, useLeoShapeAsCaseShape, structureDto.Article);
            }
        }

        /// <summary>
        /// Load geometries from the <see cref="DataItem" /> to the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="dataItem">The data item.</param>
        /// <param name="leo">The light-emitting object.</param>
        /// <param name="fileModel">The generic photometry file model.</param>
        /// <param name="useLeoShapeAsCaseShape">Whether the light-emitting object shape should be used also for the case.</param>
        /// <param name="article">The source article containing mounting information.</param>
        private static void LoadGeometries(DataItem dataItem, LEO leo, PhotometryFileModel fileModel, bool useLeoShapeAsCaseShape, Article article)
        {
            double leoHeight = 0;
            double leoWidth = 0;
            double leoLength = 0;
            double caseWidth = 0;
            double caseLength = 0;
            double caseHeight = 0;
            // Without a main mounting node, the first optional mounting is used, so at least one
            // must exist in that case.
            var mountingType = article.MountingNode?.RalnerenMountingType ?? article.MountingOptionalsNode.Mountings[0].RalnerenMountingType;
            // Mounting types 4 and 64 switch to the rotated layout, which is passed on as
            // isWallMounted.
            var shouldBeRotated = mountingType.Equals(4) || mountingType.Equals(64);
            if (shouldBeRotated)
            {
                // The light-emitting size that is zero decides the axis mapping. These checks are
                // independent: if several sizes are zero, the last match wins, and if none is
                // zero, every size stays 0. leoHeight is never set on this branch and stays 0.
                if (leo.LightEmittingSurface.SizeX.Equals(0.0))
                {
                    leoWidth = leo.LightEmittingSurface.SizeZ * 1000;
                    leoLength = leo.LightEmittingSurface.SizeY * 1000;
                    caseWidth = dataItem.Geo.SizeZ * 1000;
                    caseLength = dataItem.Geo.SizeY * 1000;
                    caseHeight = dataItem.Geo.SizeX * 1000;
                }
                if (leo.LightEmittingSurface.SizeZ.Equals(0.0))
                {
                    leoWidth = leo.LightEmittingSurface.SizeX * 1000;
                    leoLength = leo.LightEmittingSurface.SizeY * 1000;
                    caseWidth = dataItem.Geo.SizeX * 1000;
                    caseLength = dataItem.Geo.SizeY * 1000;
                    caseHeight = dataItem.Geo.SizeZ * 1000;
                }
                if (leo.LightEmittingSurface.SizeY.Equals(0.0))
                {
                    leoWidth = leo.LightEmittingSurface.SizeX * 1000;
                    leoLength = leo.LightEmittingSurface.SizeZ * 1000;
                    caseWidth = dataItem.Geo.SizeZ * 1000;
                    caseLength = dataItem.Geo.SizeY * 1000;
                    caseHeight = dataItem.Geo.SizeX * 1000;
                }
            }
            else
            {
                // In this layout the third light-emitting size travels as leoHeight, which
                // LoadLeoGeometries consumes as its sizeZ.
                leoWidth = leo.LightEmittingSurface.SizeX * 1000;
                leoLength = leo.LightEmittingSurface.SizeY * 1000;
                leoHeight = leo.LightEmittingSurface.SizeZ * 1000;
                caseWidth = dataItem.Geo.SizeX * 1000;
                caseLength = dataItem.Geo.SizeY * 1000;
                caseHeight = dataItem.Geo.SizeZ * 1000;
            }

            var leoShape = leo.LightEmittingSurface.Shape2D;
            var caseShape = dataItem.Geo.Shape3D;

            // Case sizes go in as width, length and height, which LoadCaseGeometries receives
            // as its X, Y and Z.
            LoadGeometries(
                caseWidth, caseLength, caseHeight, caseShape,
                leoWidth, leoLength, leoHeight, leoShape,
                useLeoShapeAsCaseShape,
                (LumDistType)leo.LightEmittingSurface.LumDistType,
                fileModel, shouldBeRotated);
        }

        /// <summary>
        /// Load geometries from the <see cref="leoWidth" />, <see cref="leoLength" />, <see cref="leoHeight" /> and
        /// <see cref="leoShape" /> to the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="caseWidth">The width of the case.</param>
        /// <param name="caseLength">The length of the case.</param>
        /// <param name="caseHeight">The height of the case.</param>
        /// <param name="caseShape">The shape of the case.</param>
        /// <param name="leoWidth">The width of the light-emitting object.</param>
        /// <param name="leoLength">The length of the light-emitting object.</param>
        /// <param name="leoHeight">The height of the light-emitting object.</param>
        /// <param name="leoShape">The shape of the light-emitting object.</param>
        /// <param name="useLeoShapeAsCaseShape">Whether the light-emitting object shape should be used also for the case.</param>
        /// <param name="lumDistType">The type of luminous distribution.</param>
        /// <param name="fileModel">The file model containing either an IES or LDT photometry file.</param>
        /// <param name="isWallMounted">sets the layout of the geometry values for the different shape types</param>
        private static void LoadGeometries(
            double caseWidth, double caseLength, double caseHeight, int caseShape,
            double leoWidth, double leoLength, double leoHeight, int leoShape,
            bool useLeoShapeAsCaseShape,
            LumDistType lumDistType,
            PhotometryFileModel fileModel, bool isWallMounted)
        {
            // Shapes must be set first, because both following steps switch on
            // fileModel.CaseShape.
            LoadShapes((Shape3D)caseShape, (Shape2D)leoShape, fileModel);
            LoadLeoGeometries(leoWidth, leoLength, leoHeight, lumDistType, fileModel, isWallMounted);
            // Runs after the light-emitting sizes because it reads LeoShape and may replace
            // CaseShape.
            LoadCaseGeometries(
                caseWidth, caseLength, caseHeight, fileModel,
                useLeoShapeAsCaseShape, isWallMounted);
        }

        /// <summary>
        /// Load geometries from the <see cref="IM3dDescr" /> file to the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="dataItem">The data item from the TM7 file.</param>
        /// <param name="leo">The light-emitting object from the TM7 file.</param>
        /// <param name="m3dDescr">The contents of the M3D file.</param>
        /// <param name="fileModel">The generic photometry file model.</param>
        /// <param name="useLeoShapeAsCaseShape">Whether the light-emitting object shape should be used also for the case.</param>
        internal static void LoadM3dDescr(DataItem dataItem, LEO leo, M3DToolBox.Abstract.IM3dDescr m3dDescr, PhotometryFileModel fileModel, bool useLeoShapeAsCaseShape)
        {
            // Light-emitting sizes start from the surface and may be replaced by the M3D
            // transformation below.
            double leoWidth = leo.LightEmittingSurface.SizeX * 1000;
            double leoLength = leo.LightEmittingSurface.SizeY * 1000;
            double leoHeight = leo.LightEmittingSurface.SizeZ * 1000;
            var leoShape = leo.LightEmittingSurface.Shape2D;
            var caseShape = dataItem.Geo.Shape3D;
            var caseWidth = m3dDescr.DataItem.Size.X;
            var caseLength = m3dDescr.DataItem.Size.Y;
            var caseHeight = m3dDescr.DataItem.Size.Z;
            // Case sizes are rounded to whole units here, e.g. 0.1235 × 1000 = 123.5 becomes 124.
            caseWidth = Math.Round(caseWidth * 1000, 0, MidpointRounding.AwayFromZero);
            caseLength = Math.Round(caseLength * 1000, 0, MidpointRounding.AwayFromZero);
            caseHeight = Math.Round(caseHeight * 1000, 0, MidpointRounding.AwayFromZero);
            switch (leo.LightEmittingSurface.OverrideModelGeometryEnum)
            {
                case StructureEnums.OverrideModelGeometryEnum.DoNotOverride:
                    // Expects the M3D Leos list to follow the order of dataItem.LEOList. A leo
                    // missing from that list gives index -1, which is out of range.
                    var index = dataItem.LEOList.IndexOf(leo);
                    var dataItemLeo = m3dDescr.DataItem.Leos[index];
                    // Without a transformation size, the surface sizes above are kept.
                    if (dataItemLeo.Transformation?.Size != null)
                    {
                        leoWidth = dataItemLeo.Transformation.Size.X * 1000;
                        leoLength = dataItemLeo.Transformation.Size.Y * 1000;
                        leoHeight = dataItemLeo.Transformation.Size.Z * 1000;
                    }

                    break;
                case StructureEnums.OverrideModelGeometryEnum.Rectangular:
                    // Forces Shape2D value 4 regardless of the surface's own shape. Other override
                    // values keep the surface sizes and shape.
                    leoShape = (int)Shape2D.RECTANGLE;
                    break;
            }

            // M3D-based sizes are never laid out as wall mounted.
            LoadGeometries(caseWidth, caseLength, caseHeight, caseShape,
                leoWidth, leoLength, leoHeight, leoShape,
                useLeoShapeAsCaseShape, (LumDistType)leo.LightEmittingSurface.LumDistType, fileModel, isWallMounted: false);
        }

        /// <summary>
        /// Load the shapes to the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="shape3D">The shape of the case.</param>
        /// <param name="shape2D">The shape of the light-emitting object.</param>
        /// <param name="fileModel">The generic photometry file model.</param>
        internal static void LoadShapes(Shape3D shape3D, Shape2D shape2D, PhotometryFileModel fileModel)
        {
            fileModel.CaseShape = shape3D;
            fileModel.LeoShape = shape2D;
        }

        /// <summary>
        /// Load the light-emitting object's geometries to the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="sizeX">The X-size.</param>
        /// <param name="sizeY">The Y-size.</param>
        /// <param name="sizeZ">The Z-size.</param>
        /// <param name="lumDistType">The type of luminous distribution.</param>
        /// <param name="fileModel">The generic photometry file model.</param>
        /// <param name="isWallMounted">Whether the light emitting object is wall mounted.</param>
        internal static void LoadLeoGeometries(double sizeX, double sizeY, double sizeZ, LumDistType lumDistType, PhotometryFileModel fileModel, bool isWallMounted)
        {
            // Only these case shapes are supported. Any other throws before a light-emitting size
            // is written.
            switch (fileModel.CaseShape)
            {
                case Shape3D.BOX:
                case Shape3D.SQUARED_BODY:
                case Shape3D.BAR:
                    fileModel.LeoWidth = sizeX;
                    fileModel.LeoLength = sizeY;
                    break;

                // Round and square shapes use the X size for both dimensions.
                case Shape3D.CYLINDER:
                case Shape3D.SQUARED_SURFACE:
                    fileModel.LeoWidth = sizeX;
                    fileModel.LeoLength = sizeX;
                    break;

                case Shape3D.SQUARED_POINT:
                    if (lumDistType == LumDistType.DOUBLE_SYMMETRIC)
                    {
                        // Averages both sizes, e.g. 40 and 60 give 50 for width and length.
                        fileModel.LeoWidth = (sizeX + sizeY) / 2;
                        fileModel.LeoLength = (sizeX + sizeY) / 2;
                    }
                    else
                    {
                        fileModel.LeoWidth = sizeX;
                        fileModel.LeoLength = sizeX;
                    }
                    break;

                case Shape3D.FLUSH_WALL:
                    // Wall mounted uses the Y size for both width and length.
                    fileModel.LeoWidth = isWallMounted ? sizeY : sizeX;
                    fileModel.LeoLength = isWallMounted ? sizeY : sizeZ;
                    break;

                case Shape3D.RECTANGULAR_OVAL:
                    // Width is the smaller of X and Z, e.g. X 30 and Z 20 give 20.
                    fileModel.LeoWidth = sizeX < sizeZ ? sizeX : sizeZ;
                    fileModel.LeoLength = sizeY;
                    break;

                default:
                    throw new InvalidOperationException("Shape3D is not defined for the current data item.");
            }
            // Rounded to three decimals, e.g. 12.34567 becomes 12.346.
            fileModel.LeoWidth = Math.Round(fileModel.LeoWidth, 3, MidpointRounding.AwayFromZero);
            fileModel.LeoLength = Math.Round(fileModel.LeoLength, 3, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Load the case's geometries to the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="sizeX">The X-size.</param>
        /// <param name="sizeY">The Y-size.</param>
        /// <param name="sizeZ">The Z-size.</param>
        /// <param name="fileModel">The generic photometry file model.</param>
        /// <param name="useLeoShapeAsCaseShape">Whether the light-emitting object shape should be used also for the case.</param>
        /// <param name="isWallMounted">Whether the light emitting object is wall mounted.</param>
        internal static void LoadCaseGeometries(double sizeX, double sizeY, double sizeZ, PhotometryFileModel fileModel,
            bool useLeoShapeAsCaseShape, bool isWallMounted)
        {
            // Supports the same shapes as LoadLeoGeometries. Any other throws.
            switch (fileModel.CaseShape)
            {
                case Shape3D.BOX:
                case Shape3D.BAR:
                case Shape3D.SQUARED_POINT:
                case Shape3D.RECTANGULAR_OVAL:
                    fileModel.CaseWidth = sizeX;
                    fileModel.CaseLength = sizeY;
                    fileModel.CaseHeight = sizeZ;
                    break;

                case Shape3D.CYLINDER:
                    fileModel.CaseWidth = sizeX;
                    fileModel.CaseLength = sizeX;
                    fileModel.CaseHeight = sizeZ;
                    break;

                case Shape3D.SQUARED_BODY:
                    fileModel.CaseWidth = sizeX;
                    fileModel.CaseLength = sizeY;
                    // Height repeats the X size.
                    fileModel.CaseHeight = sizeX;
                    break;

                case Shape3D.SQUARED_SURFACE:
                    fileModel.CaseWidth = sizeX;
                    fileModel.CaseLength = sizeX;
                    fileModel.CaseHeight = sizeX;
                    break;

                case Shape3D.FLUSH_WALL:
                    fileModel.CaseWidth = sizeX;
                    fileModel.CaseLength = isWallMounted ? sizeX : sizeZ;
                    fileModel.CaseHeight = sizeZ;
                    break;

                default:
                    throw new InvalidOperationException("Shape3D is not defined for the current data item.");
            }

            // Early return: the sizes stay unrounded and CaseWidth is not zeroed. The shape
            // becomes CYLINDER only for a circular light-emitting shape and BOX for anything else.
            if (useLeoShapeAsCaseShape)
            {
                fileModel.CaseShape = fileModel.LeoShape == Shape2D.CIRCLE ? Shape3D.CYLINDER : Shape3D.BOX;
                return;
            }

            // Wall-mounted flush-wall cases and non-wall cylinder cases report a width of 0.
            if ((fileModel.CaseShape == Shape3D.FLUSH_WALL && isWallMounted) ||
                (fileModel.CaseShape == Shape3D.CYLINDER && !isWallMounted))
            {
                fileModel.CaseWidth = 0;
            }
            else
            {
                // Whole-number rounding away from zero, so 122.5 becomes 123, not 122 as with
                // default banker's rounding.
                fileModel.CaseWidth = Math.Round(fileModel.CaseWidth, 0, MidpointRounding.AwayFromZero);
            }

            fileModel.CaseLength = Math.Round(fileModel.CaseLength, 0, MidpointRounding.AwayFromZero);
            fileModel.CaseHeight = Math.Round(fileModel.CaseHeight, 0, MidpointRounding.AwayFromZero);
        }
    }
}
