using System.Windows.Forms;

namespace Drareno.Serial
{
    /// <summary>
    /// Summary description for IFormContainer.
    /// </summary>
    public interface IFormContainer
    {
        /// <summary>
        /// Read-only; implementers hand out their forms as an array.
        /// </summary>
        Form[] Forms
        {
            get;
        }
    }
}
