/*
 * The member none is zero, the default value.
 */
namespace Quanotra.Synchro.Model
{
    public enum EcxType
    {
        none ,
        ecs ,
        ecf ,
        ecb ,
        ecc ,
        ecx,
    }
}
