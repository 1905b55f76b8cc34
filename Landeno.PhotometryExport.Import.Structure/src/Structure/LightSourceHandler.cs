using Landeno.PhotometryExport.Model;
using Structure;

namespace Landeno.PhotometryExport.Import.Structure.Structure
{
    /// <summary>
    /// Copies lamp, colour and power data into equipment models and picks which embedded photometry
    /// file to use.
    /// </summary>
    public class LightSourceHandler
    {
        /// <summary>
        /// Load all light source information to the <see cref="EquipmentModel" />.
        /// </summary>
        /// <param name="module">The module from the TM7 file.</param>
        /// <param name="channel">The channel from the TM7 file.</param>
        /// <param name="equipmentModel">The context equipment model.</param>
        /// <param name="fileModel">The context file model.</param>
        /// <param name="fileModels">The file models in the context scope.</param>
        /// <param name="photometryData">The photometry data.</param>
        /// <param name="noOfLamps">The number of lamps.</param>
        public void LoadChannel(Module module, Channel channel, EquipmentModel equipmentModel,
            PhotometryFileModel fileModel, HashSet<PhotometryFileModel> fileModels, byte[] photometryData, int noOfLamps)
        {
            // Due to the deep copy cloning, the following updated fields must be updated again.
            fileModel = fileModel.Clone();
            // The reassigned parameters only change local references, so the instances added here
            // are the clones, not the caller's objects.
            fileModels.Add(fileModel);
            equipmentModel = equipmentModel.Clone();
            fileModel.EquipmentModels.Add(equipmentModel);
            fileModel.PhotometryData = photometryData;

            // Runs last so the details land in the equipment model already attached to the cloned
            // file model.
            LoadChannelInformation(module, channel, equipmentModel, noOfLamps);
        }

        /// <summary>
        /// Load light source information to the <see cref="EquipmentModel" />.
        /// </summary>
        /// <param name="module">The module light source.</param>
        /// <param name="channel">The channel light source.</param>
        /// <param name="equipmentModel">The context equipment model.</param>
        /// <param name="noOfLamps">The number of lamps.</param>
        internal void LoadChannelInformation(Module module, Channel channel, EquipmentModel equipmentModel, int noOfLamps)
        {
            equipmentModel.ColorTemperature = channel.Lamp.LampData.ColorTemperature;
            equipmentModel.ColorRenderingIndex = channel.Lamp.LampData.ColorIndex;
            // The module name is used when any module info has type 36 with numeric content 1. The
            // tolerance absorbs floating-point error.
            equipmentModel.LampName = module.Infos.Any(info =>
                info.InformationTypeID == 36 &&
                Math.Abs(info.NumericContent - 1) < 0.0001)
                ? module.GetName(0)
                : channel.Lamp.GetName(0);
            // Flux is per lamp, e.g. 1000 lm with 3 lamps gives 3000.
            equipmentModel.LampFlux = channel.Lamp.LampData.Flux * channel.Equipment.NoLamps;
            equipmentModel.LampType = channel.Lamp.LampTypeID;
            // The light source count comes from the caller, not from the channel's lamp count.
            equipmentModel.NumberOfLightSources = noOfLamps;
            equipmentModel.IlcosDesignation = channel.Lamp.LampData.ILCOS;
            // A total load of 0 is treated as absent. Power is then per lamp times the lamp count,
            // e.g. 20 W × 3 = 60 W.
            equipmentModel.TotalSystemPower = channel.Equipment.TotalLoad.Equals(0)
                ? channel.Lamp.LampData.Power * channel.Equipment.NoLamps
                : channel.Equipment.TotalLoad;
        }

        /// <summary>
        /// Load all equipment information to the <see cref="EquipmentModel" />.
        /// </summary>
        /// <param name="lampData">The lamp data, e.g. control gear, from the TM7 file.</param>
        /// <param name="equipmentModel">The context equipment model.</param>
        public void LoadEquipmentInformation(LampData lampData, EquipmentModel equipmentModel)
        {
            // Overwrites any power and lamp count already in the model and touches no other field.
            equipmentModel.TotalSystemPower = lampData.Equip.TotalLoad;
            equipmentModel.NumberOfLightSources = lampData.Equip.NoLamps;
        }

        /// <summary>
        /// Load the light source information from the <see cref="LampData" /> to the <see cref="EquipmentModel" />.
        /// </summary>
        /// <param name="lampData">The lamp data context.</param>
        /// <param name="equipmentModel">The context equipment model.</param>
        public void LoadLightSourceInformation(LampData lampData, EquipmentModel equipmentModel)
        {
            equipmentModel.ColorTemperature = lampData.Lamp.LampData.ColorTemperature;
            equipmentModel.ColorRenderingIndex = lampData.Lamp.LampData.ColorIndex;
            equipmentModel.LampName = lampData.Lamp.GetName(0);
            equipmentModel.LampFlux = lampData.Lamp.LampData.Flux;
            equipmentModel.LampPower = lampData.Lamp.LampData.Power;
            equipmentModel.LampType = lampData.Lamp.LampTypeID;
            equipmentModel.IlcosDesignation = lampData.Lamp.LampData.ILCOS;
        }

        /// <summary>
        /// Load c-state height values from <see cref="LEO" /> into the <see cref="PhotometryFileModel" />.
        /// </summary>
        /// <param name="leo">The light-emitting object from the TM7 file.</param>
        /// <param name="fileModel">The generic photometry file model.</param>
        public void LoadCHeights(LEO leo, PhotometryFileModel fileModel)
        {
            // Scaled by 1000 and rounded to three decimals, e.g. 0.0123456 becomes 12.346.
            fileModel.HeightC0 = Math.Round(leo.LightEmittingSurface.HeightC0 * 1000, 3, MidpointRounding.AwayFromZero);
            fileModel.HeightC90 = Math.Round(leo.LightEmittingSurface.HeightC90 * 1000, 3, MidpointRounding.AwayFromZero);
            fileModel.HeightC180 = Math.Round(leo.LightEmittingSurface.HeightC180 * 1000, 3, MidpointRounding.AwayFromZero);
            fileModel.HeightC270 = Math.Round(leo.LightEmittingSurface.HeightC270 * 1000, 3, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Get the photometric data from the TM7 structure.
        /// </summary>
        /// <param name="leo">The light-emitting object from the TM7 file.</param>
        /// <param name="lampData">The lamp data, e.g. control gear, from the TM7 file.</param>
        /// <returns>THe byte array containing the photometric file contents.</returns>
        public byte[] GetPhotometricData(LEO leo, LampData lampData)
        {
            // Fallback order is: equipment file, then the lamp file if the equipment allows it,
            // then the first channel by SortNo, then the surface's own data. Without the surface
            // flag, only the surface data is used.
            return leo.LightEmittingSurface.LampCanOverridePhotometry
                ? GetEquipmentPhotometry(leo, lampData)
                : leo.LightEmittingSurface.LDC.BinaryContent;
        }

        /// <summary>
        /// Get the photometric data from the TM7 structure.
        /// </summary>
        /// <param name="leo">The light-emitting object from the TM7 file.</param>
        /// <param name="lampData">The lamp data, e.g. control gear, from the TM7 file.</param>
        /// <returns>THe byte array containing the photometric file contents.</returns>
        internal byte[] GetEquipmentPhotometry(LEO leo, LampData lampData)
        {
            return lampData.Equip.PhotometryFile?.BinaryContent
                   ?? GetLampPhotometry(leo, lampData);
        }

        /// <summary>
        /// Get the photometric data from the TM7 structure.
        /// </summary>
        /// <param name="leo">The light-emitting object from the TM7 file.</param>
        /// <param name="lampData">The lamp data, e.g. control gear, from the TM7 file.</param>
        /// <returns>THe byte array containing the photometric file contents.</returns>
        internal byte[] GetLampPhotometry(LEO leo, LampData lampData)
        {
            if (lampData.Equip.LampCanOverridePhotometry)
            {
                return lampData.Lamp?.PhotometryFile?.BinaryContent
                       ?? GetChannelPhotometry(leo, lampData);
            }

            // When the equipment does not allow overriding, lamp and channel files are skipped.
            return leo.LightEmittingSurface.LDC.BinaryContent;
        }

        /// <summary>
        /// Get the channel's photometric data from the TM7 structure.
        /// </summary>
        /// <param name="leo">The light-emitting object from the TM7 file.</param>
        /// <param name="lampData">The lamp data, e.g. control gear, from the TM7 file.</param>
        /// <returns>THe byte array containing the photometric file contents.</returns>
        internal byte[] GetChannelPhotometry(LEO leo, LampData lampData)
        {
            // Only the channel with the lowest SortNo is considered. With no module or no
            // channels, this falls through to the surface data.
            var channel = lampData.Module?.Channels
                ?.OrderBy(x => x.SortNo).FirstOrDefault();
            // The channel's equipment file takes precedence over its lamp file.
            return channel?.Equipment?.PhotometryFile != null
                ? channel.Equipment.PhotometryFile.BinaryContent
                : channel?.Lamp?.PhotometryFile?.BinaryContent
                  ?? leo.LightEmittingSurface.LDC.BinaryContent;
        }
    }
}
