/*
 * Turns a normalised FluxCode into text. One nested class prints all five fractions as whole
 * percentages, and the other maps Fc1 to Fc3 to a short light-type label. The outer struct holds
 * no data and only groups these two static helpers.
 */
using Landeno.PhotometrySuite.Core.Enums;
using Landeno.PhotometrySuite.Core.Infrastructure;
using System.Diagnostics;

namespace Landeno.PhotometrySuite.Analytics.Abstractions;
    
[DebuggerStepThrough]
public struct CieFluxCodes
{
    public class LuminaireClassificationSystem
    {
        /// <summary>
        /// Get CIE luminaire classification key
        /// </summary>
        public static string GetCieCode(FluxCode code)
        {
            // Each fraction is multiplied by 100 and rounded, so 0.254 prints as 25; the output
            // has the same form as FluxCode.ToString.
            return $"{code.Fc1 * 100d:F0} {code.Fc2 * 100d:F0} {code.Fc3 * 100d:F0} {code.Fc4 * 100d:F0} {code.Fc * 100d:F0}";
        }
    }

    public class LightType
    {
        /// <summary>
        /// Matches of Light types in short form
        /// </summary>
        public static string GetLightType(FluxCode code)
        {
            var dictionary = new Dictionary<int, string>
            {
                {125, "I"},
                {135, "D"},
                {145, "IF"},
                {225, "SI"},
                {235, "SD"},
                {245, "SIF"},
                {325, "ISE"},
                {335, "DSE"},
                {345, "IFSE"},
                {250, "IV"},
                {255, "DV"},
                {264, "IFV"},
                {358, "SEV"},
                {354, "IFSEV"},
            };


            // Each fraction is scaled to tenths and truncated. For example, Fc1 0.12, Fc2 0.35 and
            // Fc3 0.58 give 100 + 30 + 5 = 135, which maps to "D".
            var key = ((int)(code.Fc1 * 10) * 100)
                      + (int)(code.Fc2 * 10) * 10
                      + (int)(code.Fc3 * 10);

            // A key that is not in the table gives string.Empty rather than throwing.
            return dictionary.ContainsKey(key) ? dictionary[key] : string.Empty;
        }
    }

    
}
