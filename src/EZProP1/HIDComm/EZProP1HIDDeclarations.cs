/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace EZProP1.HIDComm
{
    class EZProP1HIDDeclarations
    {
        public EZProP1HIDDeclarations()
        { }
    }
}
