using Landeno.Datahub.Telemetry.Abstractions.Exceptions;
using Landeno.Datahub.Telemetry.Client.Helper;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Landeno.Datahub.Telemetry.Client.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Use when a telemetry exception occurrs, before the process exits
        /// </summary>
        /// <param name="e">The unhandled Exception</param>
        /// <param name="validationResults">List of validation results, eg database access issues</param>
        /// <param name="isTest">Set to true to skip environment specific steps, such as waiting for keypress and running in debug and not throwing exception</param>
        /// <exception cref="DatahubTelemetryInitialisationException">Initial setup failed</exception>
        public static void TerminatingException(this Exception e, IEnumerable<ValidationResult> validationResults = null, bool isTest = false)
        {
            // Created outside the try so the exception thrown below still carries whatever was
            // appended before any console call failed.
            var sb = new StringBuilder();
            try
            {
                if (!isTest)
                {
                    if (IsDebugBuild())
                    {
                        // Ensure console is visible
                        ConsoleHelper.EnsureConsoleVisible();
                    }
                }

                // The console gets only this header line. Validation errors are printed one by one
                // below, while the builder collects everything for the exception message.
                sb.AppendLine(CultureInfo.InvariantCulture, $"{DateTime.UtcNow}: An error occurred during telemetry setup.");
                Console.WriteLine(sb.ToString());

                if (validationResults != null)
                {
                    foreach (var result in validationResults)
                    {
                        sb.AppendLine(CultureInfo.InvariantCulture, $"Validation error: {result.ErrorMessage}");
                        Console.WriteLine($"Validation error: {result.ErrorMessage}");
                    }
                }

                Console.WriteLine(e);

                // Blocks until a key is pressed, so the message stays on screen. This is skipped
                // in non-interactive processes and in tests.
                if (Environment.UserInteractive && !isTest)
                {
                    // on users' machines let them see the error message
                    Console.ReadKey(intercept: true);                
                }
            }
            catch (Exception)
            {
                //Do nothing.
            }

            // This sits outside the try, so the exception is thrown even if console output failed.
            // In test mode the method returns normally instead.
            if (!isTest)
            {
                throw new DatahubTelemetryInitialisationException(sb.ToString(), e);
            }
        }

        private static bool IsDebugBuild()
        {
            // A build counts as debug when the entry assembly has the JIT optimizer disabled. It
            // is false when there is no entry assembly or no DebuggableAttribute.
            return Assembly.GetEntryAssembly()?
                .GetCustomAttribute<DebuggableAttribute>()?
                .IsJITOptimizerDisabled ?? false;
        }
    }
}
