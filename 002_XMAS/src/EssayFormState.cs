/*
 * Lists the three states an essay form can be in.
 */
using System.Windows.Forms;

namespace XMAS
{
    public enum EssayFormState
    {
        editMode,
        viewMode,
        restrictedMode
    }
}
