/*
 * Defines the file kinds and a contract for exposing a file's FileDescriptor.
 */
namespace XMAS.IO
{
    public enum FileType
    {
        Directory,
        Essay,
        Clip
    }

    public interface IFile
    {
        FileDescriptor FileDescriptor
        {
            get;
        }
    }
}
