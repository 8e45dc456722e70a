/*
 * Declares an empty public class Arm with no fields or methods.
 */
namespace GarraFen
{
    public class Arm
    {
    }
}
