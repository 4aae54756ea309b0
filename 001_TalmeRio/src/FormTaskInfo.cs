using System.Windows.Forms;

namespace TalmeRio
{
    // The wizard's info panel (GlobalState.formTaskInfo, PublicVar.taskInfoX/Y). Written by the
    // [start] issue; only its type is used so far.
    public class FormTaskInfo : Form
    {
    }
}
