/*
 * Answers file and running-state queries as integers, 1 for true and 0 for false, and hands the
 * running check to the shared PluginHelper default instance.
 */
using System;
using LuminaireDataTools.Impl;
using M3DToolBoxLegacy.Impl.Exceptions;

namespace Landeno.Ralneren.LuminaireDataTools
{
    public class PlugInHelper : IPlugInHelper
    {
        /// <summary>
        /// Returns 0 rather than throwing for null, empty or malformed paths, because File.Exists
        /// reports false for those.
        /// </summary>
        public int FileExists(string bstrFilename) =>
            System.IO.File.Exists(bstrFilename) ? 1 : 0;

        public int DeleteFile(string bstrFilename)
        {
            // Any exception, such as access denied or a file in use, yields 0. A path that does
            // not exist still yields 1, because File.Delete does not throw for a missing file.
            try
            {
                System.IO.File.Delete(bstrFilename);
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        public int IsRalneRenInstalled() => throw new WrappedCOMException("Not implemented", new NotImplementedException());

        /// <summary>
        /// Converts the shared helper's bool to the 1/0 convention used by the other methods here.
        /// </summary>
        public int IsRalneRenRunning() => PluginHelper.DefaultInstance.IsRalnerenRunning() ? 1 : 0;

        public void WriteProfileString(string bstrFilename, string bstrSectionName, string bstrValueName, string bstrValue) =>
            throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public string ReadProfileString(string bstrFilename, string bstrSectionName, string bstrValueName) =>
            throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public int OpenFile(string bstrFilename, int bWrite) => throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public int CreateFile(string bstrFilename) => throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public void CloseFile(int lHandle) => throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public void WriteLine(int lHandle, string bstrLine) => throw new WrappedCOMException("Not implemented", new NotImplementedException());

        public int ReadLine(int lHandle, out object pLine) => throw new WrappedCOMException("Not implemented", new NotImplementedException());
    }
}
