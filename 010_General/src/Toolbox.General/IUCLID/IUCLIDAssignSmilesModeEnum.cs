/*
 * Four modes for assigning SMILES by CAS or EC number, singly or in either order.
 */
namespace Toolbox.General.IUCLID
{
    public enum IUCLIDAssignSmilesModeEnum { CASonly, EConly, CASoverEC, ECoverCAS };
}
