/*
 * Builds, for a version number, a list pairing each IUCLID entry type name with a CLR type.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.IUCLID
{
    public interface IIUCLIDTypesBuilder
    {
        List<(string EntryType, Type Type)> PrepareIUCLIDClasses(int version);
    }
}
