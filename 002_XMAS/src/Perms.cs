/*
 * Maps the two permission levels to fixed integers: Public is 0 and Private is 1.
 */
namespace XMAS
{
    public enum Perms
    {
        Public=0,
        Private=1
    }

}
