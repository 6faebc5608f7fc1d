/*
 * Carries the input molecule text together with the error's description, type and reporting module
 * name, for an event raised when that input fails; all four values are fixed at construction.
 */
using System;

namespace Toolbox.General.System
{
    public class SmilesErrorEventArgs : EventArgs
    {
        public SmilesErrorEventArgs(string inputMolecule, string errorDescription, string errorType, string errorModuleName)
        {
            InputMolecule = inputMolecule;
            ErrorDescription = errorDescription;
            ErrorType = errorType;
            ErrorModuleName = errorModuleName;
        }

        public string InputMolecule { get; private set; }

        public string ErrorDescription { get; private set; }

        public string ErrorType { get; private set; }

        public string ErrorModuleName { get; private set; }
    }
}
