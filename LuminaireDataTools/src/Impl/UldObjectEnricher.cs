/*
 * Copies values read from a photometry file into luminaire-data objects (product, data item,
 * light-emitting objects, lamp data and photometric objects), and separately copies placement data
 * from a 3D model description onto a data item. The public photometry overloads set their own
 * fields first and then call the shared private helpers EnrichLeoBase, EnrichPhotometricObjBase
 * and EnrichDataItemBase, which divide dimensions by 1000 and derive shapes from geometry and
 * sizes. Light-emitting and photometric values come only from Leos[0] of the read model. Direct
 * ratios are computed through the injected factory's calculator only when the file supplies none.
 * A lazily built default instance is shared through a static property guarded by a semaphore.
 */
using System.Text;
using UnifiedLuminaireDataTools.Abstract;
using UnifiedLuminaireDataTools.Abstract.DataItem;
using UnifiedLuminaireDataTools.Abstract.LampData;
using UnifiedLuminaireDataTools.Abstract.LightEmittingObj;
using UnifiedLuminaireDataTools.Abstract.Photometry;
using UnifiedLuminaireDataTools.Impl.DataItem;
using UnifiedLuminaireDataTools.Impl.LampData;
using UnifiedLuminaireDataTools.Impl.Photometry;
using UnifiedLuminaireDataTools.Impl.Spectrum;
using Landeno.PhotometrySuite.Core.Interfaces;
using Landeno.PhotometrySuite.Core.Models;
using Landeno.PhotometrySuite.Core.Enums;
using M3DToolBox.Impl.MathTypes;
using LuminaireDataTools.Abstracts;
using LuminaireDataTools.Extensions;
using M3DToolBox.Abstract;
using M3DToolBox.Abstract.DataItem;
using M3DToolBox.Abstract.Enums;
using M3DToolBox.Abstract.LEO;
using UnifiedLuminaireDataTools.Extensions;
using M3DToolBox.Impl;
using Landeno.PhotometrySuite.Analytics.Abstractions;

namespace LuminaireDataTools.Impl
{
    public sealed class UldObjectEnricher : IUldObjectEnricher
    {
        /// <summary>
        /// Single-slot semaphore, so at most one thread at a time can build the default instance.
        /// </summary>
        private static readonly SemaphoreSlim DefaultInstanceLock = new(1, 1);
        /// <summary>
        /// Volatile so the unlocked check in the getter sees an instance another thread has already
        /// published.
        /// </summary>
        private static volatile IUldObjectEnricher? _defaultInstance;
        /// <summary>
        /// Used only by CalculateDirectRatios, to create the calculator for direct luminous fluxes.
        /// </summary>
        private readonly IPhotometrySuiteFactory _factory;

        public static IUldObjectEnricher DefaultInstance 
        {
            get
            {
                // Fast path: once the instance exists, callers never touch the semaphore.
                if (_defaultInstance is not null)
                    return _defaultInstance;

                try
                {
                    DefaultInstanceLock.Wait();

                    // Second check under the lock: another thread may have created the instance
                    // while this one was waiting.
                    if (_defaultInstance is not null)
                        return _defaultInstance;

                    return _defaultInstance ??= new UldObjectEnricher(PhotometrySuiteFactory.DefaultInstance);
                }
                finally
                {
                    DefaultInstanceLock.Release();
                }
            }
        }

        public UldObjectEnricher(IPhotometrySuiteFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Manufacturer is always overwritten, even with a blank value, while name and number
        /// replace the first text entry only when non-blank, so Texts must hold at least one entry.
        /// Mounting and reference plane are fixed values, not read from the file. The checksum is
        /// computed last so that it covers every value set above; a field assigned after it would
        /// leave the checksum stale.
        /// </summary>
        public void Enrich(IUldProduct product, IPhotometryData photometryData, FileType fileType)
        {
            product.Manufacturer = photometryData.ReadModel.Manufacturer;

            if (!string.IsNullOrWhiteSpace(photometryData.ReadModel.ProductName))
                product.Texts[0].ArticleName = photometryData.ReadModel.ProductName;

            if (!string.IsNullOrWhiteSpace(photometryData.ReadModel.ProductNumber))
            {
                product.Texts[0].ArticleNo = photometryData.ReadModel.ProductNumber;
                product.Texts[0].OrderNo = photometryData.ReadModel.ProductNumber;
            }

            product.ArticleId = GetArticleId(photometryData);
            product.ReferencePlane = UldReferencePlanes.Downward;
            product.MountingType = UldMountingTypes.Floor;
            product.DefaultMountingParams[UldMountingTypes.Floor].DefaultDistance = 0.0;
            product.CreatorFlag = ToUldCreatorFlag(fileType);
            product.Checksum = product.CalculateChecksum();
        }

        /// <summary>
        /// Rotation takes the measurement tilt on the X axis. Shape and sizes come from
        /// EnrichDataItemBase with the manufacturer set and shape derivation enabled, and the
        /// round-shape check below runs after that on the sizes it produced.
        /// </summary>
        public void Enrich(IUldDataItem dataItem, IPhotometryData photometryData)
        {
            if (!string.IsNullOrWhiteSpace(photometryData.ReadModel.ProductName))
                dataItem.Texts[0].ArticleName = photometryData.ReadModel.ProductName;

            dataItem.Rotation = new Vector3D(photometryData.ReadModel.Metadata.Tilt, 0.0, 0.0);

            EnrichDataItemBase(dataItem, photometryData, true, true);

            // Round shapes need equal X and Y. Example: LineC90 geometry gives Cylinder; a width
            // of 50 and a length of 1200 give X = 0.05 and Y = 1.2, which differ, so the shape
            // becomes RectangularPrism.
            if (dataItem.Shape is Shape3dCodes.Cylinder or Shape3dCodes.Tube or Shape3dCodes.TubeAroundAnX)
            {
                if (dataItem.Size.X.ApproxZero())
                    dataItem.Size.X = dataItem.Size.Y;

                if (!dataItem.Size.X.ApproxEquals(dataItem.Size.Y))
                    dataItem.Shape = Shape3dCodes.RectangularPrism;
            }

            dataItem.ArticleId = GetArticleId(photometryData);
        }

        public void Enrich(IUldLightEmittingObject leo, IPhotometryData photometryData, bool setShape)
        {
            // Fractions become percentages. Above 99 the object is Down, below 1 it is Up, and
            // anything else is Symm; for example, 0.995 gives 99.5 and therefore Down.
            var downPercentage = photometryData.Calculations.IntegratedFluxes.GetDownwardPercentage() * 100.0;

            if (downPercentage > 99.0)
                leo.DistType = LumDistType.Down;
            else if (downPercentage < 1.0)
                leo.DistType = LumDistType.Up;
            else
                leo.DistType = LumDistType.Symm;

            // The object sits at full height for Down, at 0 for Up, and at half height otherwise.
            // Example: a height of 80 gives 0.08 for Down and 0.04 for Symm.
            leo.Position.Z = leo.DistType switch
            {
                LumDistType.Down => photometryData.ReadModel.Height / 1000,
                LumDistType.Up => 0,
                _ => photometryData.ReadModel.Height / 1000 / 2
            };

            // EnrichLeoBase sets Shape2D and IsAbsolutePhotometry again and may change Shape2D
            // based on the sizes, so these assignments do not survive.
            leo.Shape2D = photometryData.ReadModel.Geometry == LdtGeometry.LineC90 ? LightEmittingPartShape.Line : LightEmittingPartShape.Rectangle;
            leo.Name = photometryData.ReadModel.ProductName;
            leo.IsAbsolutePhotometry = photometryData.ReadModel.Leos[0].IsAbsolutePhotometry;
            
            EnrichLeoBase(leo, photometryData);

            // Creates a photometric object when none exists, because EnrichPhotometricObjBase
            // returns without doing anything when given null.
            leo.PhotometricObject ??= new UldPhotometricObject();

            EnrichPhotometricObjBase(leo.PhotometricObject, photometryData);

            // The parent data item gets the manufacturer, and the caller's setShape decides
            // whether a zero width may turn it into a Cylinder.
            EnrichDataItemBase(leo.Parent, photometryData, true, setShape);
        }

        /// <summary>
        /// Counts, flux, colour index and load are always overwritten, while name and colour
        /// replace the first text entry only when non-blank. EnrichLeoBase calls this for each
        /// piece of equipment and then sets the colour temperature and spectrum itself.
        /// </summary>
        public void Enrich(IUldLampData lamp, Landeno.PhotometrySuite.Core.Interfaces.IEquipmentImmutable equipment)
        {
            lamp.NoLamps = equipment.Count;
            lamp.TotalFlux = equipment.LuminousFlux;
            lamp.ColorIndex = equipment.CRI;
            lamp.TotalLoad = equipment.ConnectedLoad;
            lamp.DataSource = LampDataSource.LampSpectrum;

            if (!string.IsNullOrWhiteSpace(equipment.LampName))
                lamp.Texts[0].Name = equipment.LampName;

            if (!string.IsNullOrWhiteSpace(equipment.CCT))
                lamp.Texts[0].Color = equipment.CCT;
        }

        /// <summary>
        /// The light-emitting object and its parent may be null; each helper returns early in that
        /// case. The parent's manufacturer is left unchanged because setManufacturer is false here.
        /// </summary>
        public void Enrich(IUldPhotometricObject photometricObject, IPhotometryData photometryData, bool setShape)
        {
            photometricObject.Manufacturer = photometryData.ReadModel.Manufacturer;

            EnrichPhotometricObjBase(photometricObject, photometryData);
            EnrichLeoBase(photometricObject.UldLightEmittingObject, photometryData);
            EnrichDataItemBase(photometricObject.UldLightEmittingObject?.Parent, photometryData, false, setShape);
        }

        /// <summary>
        /// Model3D is always assigned, while rotation parameters and transformation are copied only
        /// when present. PositionM3D must be set before the loops below, because the
        /// light-emitting-object overload adds it to each position. Without a model data item,
        /// sizes and light-emitting objects are left as they are.
        /// </summary>
        public void Enrich(IUldDataItem dataItem, IM3dDescr m3D)
        {
            dataItem.Model3D = m3D;

            if (m3D.RotateParams is not null)
            {
                dataItem.RotateParams.AxisParams = new DataItemRotateParams(m3D.RotateParams).AxisParams;
                dataItem.IsRotatable = m3D.RotateParams.IsRotatable;
            }

            if (m3D.Transformation is not null)
            {
                dataItem.PositionM3D = new Vector3D(m3D.Transformation.Position);
                dataItem.RotationM3D = new Vector3D(m3D.Transformation.Rotation);
            }
            
            if (m3D.DataItem is null)
                return;

            dataItem.Size = new Vector3D(m3D.DataItem.Size);

            // When the model has exactly one light-emitting object and the data item has exactly
            // one in total (normal plus emergency), the two are paired regardless of their names.
            var isSingleLeo = m3D.DataItem.Leos is not null
                && m3D.DataItem.Leos.Count == 1
                && dataItem.LightEmittingObjs.Count + dataItem.EmergencyLightEmittingObjs.Count == 1;

            foreach (var leo in dataItem.LightEmittingObjs)
                Enrich(leo, dataItem, m3D.DataItem, isSingleLeo);

            foreach (var leo in dataItem.EmergencyLightEmittingObjs)
                Enrich(leo, dataItem, m3D.DataItem, isSingleLeo);
        }

        /// <summary>
        /// A null model list counts as empty. Every matching model object is applied in turn, so
        /// when several match, the last one decides the position.
        /// </summary>
        private static void Enrich(IUldLightEmittingObject leo, IUldDataItem parent, IDataItem m3DDataItem, bool isSingleLeo)
        {
            foreach (var m3DLeo in m3DDataItem.Leos ?? [])
                Enrich(leo, m3DLeo, parent, isSingleLeo);
        }

        private static void Enrich(IUldLightEmittingObject leo, M3DToolBox.Abstract.LEO.ILightEmittingObject m3DLeo, IUldDataItem parent, bool isSingleLeo)
        {
            // Outside the single-object case, pairing requires names that match exactly under
            // ordinal, case-sensitive comparison.
            if (!isSingleLeo
                && !string.Equals(leo.Name, m3DLeo.Name, StringComparison.Ordinal))
            {
                return;
            }

            // An existing size is kept unless both X and Y are approximately zero.
            if (leo.Size.X.ApproxZero() && leo.Size.Y.ApproxZero())
                leo.Size = new Vector3D(m3DLeo.Transformation.Size);

            leo.Position = new Vector3D(m3DLeo.Transformation.Position);

            // Without advanced joint mode, the parent's PositionM3D is added to the model
            // position.
            if (!parent.UseAdvancedJointMode)
                leo.Position += parent.PositionM3D;

            // A zero rotation, or one not flagged for use, leaves the existing rotation in place.
            if (!m3DLeo.Transformation.Rotation.IsZero() && m3DLeo.UseRotationInM3D)
                leo.Rotation = new Vector3D(m3DLeo.Transformation.Rotation);

            // Shape2D is filled only when it is still NonUsed; model shapes other than Rectangle
            // and Line leave it NonUsed.
            if (leo.Shape2D == LightEmittingPartShape.NonUsed)
            {
                leo.Shape2D = m3DLeo.Shape2D switch
                {
                    Shape2D.Rectangle => LightEmittingPartShape.Rectangle,
                    Shape2D.Line => LightEmittingPartShape.Line,
                    _ => LightEmittingPartShape.NonUsed
                };
            }
        }

        /// <summary>
        /// A null item is ignored. Geometry sets the shape: LineC90 gives Cylinder, LineC0 and
        /// Other give RectangularPrism, and anything else gives NoShape. Length becomes Y, width X
        /// and height Z, each divided by 1000.
        /// </summary>
        private void EnrichDataItemBase(IUldDataItem? dataItem, IPhotometryData photometryData, bool setManufacturer, bool setShape)
        {
            if (dataItem is null)
                return;

            if (setManufacturer) 
                dataItem.Manufacturer = photometryData.ReadModel.Manufacturer;

            dataItem.Shape = photometryData.ReadModel.Geometry switch
            {
                LdtGeometry.LineC90 => Shape3dCodes.Cylinder,
                LdtGeometry.LineC0 => Shape3dCodes.RectangularPrism,
                LdtGeometry.Other => Shape3dCodes.RectangularPrism,
                _ => Shape3dCodes.NoShape
            };

            if (!string.IsNullOrWhiteSpace(photometryData.ReadModel.ProductNumber))
                dataItem.Texts[0].ArticleNo = photometryData.ReadModel.ProductNumber;

            dataItem.Size.Y = photometryData.ReadModel.Length / 1000;
            dataItem.Size.X = photometryData.ReadModel.Width / 1000;
            dataItem.Size.Z = photometryData.ReadModel.Height / 1000;

            // A zero width with a non-zero length copies Y into X; for example, a width of 0 and a
            // length of 150 give X = Y = 0.15. Only with setShape is the shape forced to Cylinder.
            if (dataItem.Size.X.ApproxZero() && !dataItem.Size.Y.ApproxZero())
            {
                if (setShape)
                    dataItem.Shape = Shape3dCodes.Cylinder;

                dataItem.Size.X = dataItem.Size.Y;
            }
        }

        /// <summary>
        /// All values come from Leos[0]. LampDatas is cleared and rebuilt with one entry per
        /// equipment, so repeated calls replace the entries rather than adding to them.
        /// </summary>
        private void EnrichLeoBase(IUldLightEmittingObject? leo, IPhotometryData photometryData)
        {
            if (leo is null)
                return;

            leo.Shape2D = photometryData.ReadModel.Geometry == LdtGeometry.LineC90
                ? LightEmittingPartShape.Line
                : LightEmittingPartShape.Rectangle;

            leo.Size.Y = photometryData.ReadModel.Leos[0].Length / 1000;
            leo.Size.X = photometryData.ReadModel.Leos[0].Width / 1000;

            leo.HeightC0 = photometryData.ReadModel.Leos[0].HeightC0 / 1000;
            leo.HeightC90 = photometryData.ReadModel.Leos[0].HeightC90 / 1000;
            leo.HeightC180 = photometryData.ReadModel.Leos[0].HeightC180 / 1000;
            leo.HeightC270 = photometryData.ReadModel.Leos[0].HeightC270 / 1000;

            leo.IsAbsolutePhotometry = photometryData.ReadModel.Leos[0].IsAbsolutePhotometry;

            leo.LampDatas.Clear();

            foreach (var equipment in photometryData.ReadModel.Equipments)
            {
                var lampData = new UldLampData(leo);
                Enrich(lampData, equipment);

                // The colour temperature is always 3000, whatever the equipment states, and the
                // black-body spectrum and the name "3000K" are derived from that value.
                lampData.ColorTemperature = 3000;
                lampData.SpectrumData = SpectrumGenerator.CreateBlackBodySpectrum(lampData.ColorTemperature).Data;
                lampData.SpectrumName = lampData.ColorTemperature.ToString() + "K";

                leo.LampDatas.Add(lampData);
            }

            // Sizes decide the final Shape2D: a zero X with a non-zero Y gives Line with X set to
            // Y, a non-zero X gives Rectangle, and when both are zero the geometry-based value
            // stays. Z is always set to 0.
            if (leo.Size.X.ApproxZero())
            {
                if (!leo.Size.Y.ApproxZero())
                {
                    leo.Shape2D = LightEmittingPartShape.Line;
                    leo.Size.X = leo.Size.Y;
                }
            }
            else
            {
                leo.Shape2D = LightEmittingPartShape.Rectangle;
            }

            leo.Size.Z = 0;
        }

        /// <summary>
        /// Eta values are percentages, the fractions multiplied by 100. Intensity-dependent
        /// parameters are calculated last, after angles and intensities have been assigned.
        /// </summary>
        private void EnrichPhotometricObjBase(IUldPhotometricObject? photometricObject, IPhotometryData photometryData)
        {
            if (photometricObject is null)
                return;

            photometricObject.Manufacturer = photometryData.ReadModel.Manufacturer;
            photometricObject.Symmetry = photometryData.ReadModel.Leos[0].LdtSymmetry.ToUnifiedLuminaireData();
            photometricObject.CIncrement = photometryData.ReadModel.Leos[0].CIncrement;
            photometricObject.GIncrement = photometryData.ReadModel.Leos[0].GIncrement;
            photometricObject.MeasureProtocol = photometryData.ReadModel.Metadata.ReportNumber;
            photometricObject.Name = photometryData.ReadModel.ProductName;
            photometricObject.EtaBelow = photometryData.Calculations.IntegratedFluxes.GetDownwardPercentage() * 100.0;
            photometricObject.EtaAbove = photometryData.Calculations.IntegratedFluxes.GetUpwardPercentage() * 100.0;
            photometricObject.Eta = photometryData.Calculations.GetLightOutputRatio() * 100.0;
            photometricObject.MeasureTilt = photometryData.ReadModel.Metadata.Tilt;
            photometricObject.DirectRatios = photometryData.ReadModel.DirectRatios.CreateCopy();
            photometricObject.CAngles = photometryData.ReadModel.Leos[0].CAngles.CreateCopy();
            photometricObject.GAngles = photometryData.ReadModel.Leos[0].GAngles.CreateCopy();
            photometricObject.IntensityValues = photometryData.ReadModel.Leos[0].IValues.CreateCopy();

            // All also returns true for an empty array, so an empty set of direct ratios is
            // computed as well.
            if (photometricObject.DirectRatios.All(x => x == 0))
                photometricObject.DirectRatios = CalculateDirectRatios(photometryData);

            photometricObject.CalculateIntensitiesDependentParameters();
        }

        /// <summary>
        /// Produces ten ratios, one per workplane value at indices 0 to 9, so ValuesForWorkplane
        /// needs at least ten entries. A ratio above 1 is stored as 0; for example, 450 / 500 gives
        /// 0.9, while 520 / 500 gives 1.04 and is stored as 0.
        /// </summary>
        private double[] CalculateDirectRatios(IPhotometryData photometryData)
        {
            var directLuminousFluxes = _factory.CreateLiTGCalculator().GetDirectLuminousFluxes(photometryData);
            var divisor = CalculateDirectRatioDivisor(photometryData);
            var directRatios = new double[10];

            for (var i = 0; i < directRatios.Length; i++)
            {
                var ratio = directLuminousFluxes.ValuesForWorkplane[i] / divisor;
                directRatios[i] = ratio > 1.0 ? 0.0 : ratio;
            }

            return directRatios;
        }

        /// <summary>
        /// Absolute photometry divides by raw fluxes and relative photometry by normalized ones.
        /// BelowZero uses the below flux, GreaterThanZero uses the above flux, and every other type
        /// uses the sum.
        /// </summary>
        private static double CalculateDirectRatioDivisor(IPhotometryData photometryData)
        {
            var fluxes = photometryData.Calculations.IntegratedFluxes;
            var isAbsoluteDistribution = photometryData.ReadModel.Leos[0].IsAbsolutePhotometry;

            return photometryData.Calculations.IntegratedFluxes.LdcType switch
            {
                LdcType.BelowZero => isAbsoluteDistribution ? fluxes.Below : fluxes.NormalizedBelow,
                LdcType.GreaterThanZero => isAbsoluteDistribution ? fluxes.Above : fluxes.NormalizedAbove,
                _ => isAbsoluteDistribution ? fluxes.Sum : fluxes.NormalizedSum,
            };
        }

        private static int GetArticleId(IPhotometryData photometryData)
        {
            var builder = new StringBuilder();
            builder.Append(photometryData.ReadModel.Manufacturer);
            builder.Append(photometryData.ReadModel.ProductName);
            builder.Append(photometryData.ReadModel.ProductNumber);
            builder.Append(PrimitiveConverterExtensions.ToString(photometryData.ReadModel.Length));
            builder.Append(PrimitiveConverterExtensions.ToString(photometryData.ReadModel.Width));
            builder.Append(PrimitiveConverterExtensions.ToString(photometryData.ReadModel.Height));
            // Items within each angle or intensity list are joined with commas, but the three
            // lists themselves are appended with no separator between them.
            builder.AppendJoin(',', PrimitiveConverterExtensions.ToString(photometryData.ReadModel.Leos[0].Photometry.GAngles));
            builder.AppendJoin(',', PrimitiveConverterExtensions.ToString(photometryData.ReadModel.Leos[0].Photometry.CAngles));
            builder.AppendJoin(',', PrimitiveConverterExtensions.ToString(photometryData.ReadModel.Leos[0].Photometry.IValues));
            // The ID depends only on these fields, so the same source data always yields the same
            // ID. Changing the field order, the separators or the number formatting changes every
            // ID. Fields are joined without separators, so "AB" + "C" and "A" + "BC" give the same
            // text. The one CRC whose int is int.MinValue, which has no positive int, gives
            // int.MaxValue.
            return Math.Abs(Math.Max((int)Crc32.CreateCrc32(builder.ToString()), -int.MaxValue));
        }

        /// <summary>
        /// Eulumdat and Eulumdat2 map to the same flag, and any file type not listed maps to
        /// Unspecified.
        /// </summary>
        private static UldCreatorFlag ToUldCreatorFlag(FileType fileType)
        {
            return fileType switch
            {
                FileType.Eulumdat => UldCreatorFlag.PhotometrySuiteEngineering,
                FileType.Eulumdat2 => UldCreatorFlag.PhotometrySuiteEngineering,
                FileType.Ies => UldCreatorFlag.PhotometrySuiteEngineeringIesFile,
                FileType.CibseTm14 => UldCreatorFlag.PhotometrySuiteEngineeringCibseFile,
                FileType.Ltli => UldCreatorFlag.PhotometrySuiteEngineeringLtli,
                _ => UldCreatorFlag.Unspecified
            };
        }
    }
}
