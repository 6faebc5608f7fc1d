/*
 * Serializable IUCLID entity kind, where Dossier is zero and Undefined is the last value.
 */
using System;

namespace Toolbox.General.IUCLID
{
    [Serializable]
    public enum IUCLIDIdType { Dossier, Substance, Mixture, ReferenceSubstance, EndpointStudy, Composition, Testmaterial, Undefined }
}
