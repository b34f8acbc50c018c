/*
 * Contract for objects that can persist themselves and expose a settable isInDb flag.
 */
namespace XMAS.model
{
    public interface IPersistent
    {
        void persist();

        bool isInDb
        {
            get;
            set;
        }
    }
}
