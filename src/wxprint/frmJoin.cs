/*
 * Registers a new machine for an account. btnJoin_Click posts the typed account to the host's
 * mjoin.php, pulls the printer id and token out of the reply with regex matches, and stores the
 * account, id and token in the saved settings before closing.
 */
using System;
using System.Windows.Forms;
using wxprint.Properties;

namespace wxprint
{
    public partial class frmJoin : Form
    {
        public frmJoin()
        {
            InitializeComponent();
        }

        private void btnJoin_Click(object sender, EventArgs e)
        {//申请机器ID和秘钥
            if (this.txtUser.Text == "")
            {
                MessageBox.Show("必须输入登录账号!");
                return;
            }
            try
            {
                // EscapeDataString keeps characters such as & in the account from splitting the
                // form body; the tests register "bob&co" this way.
                string responseText = frmLogin.getPostResponse(frmLogin.getBaseUrl() + "/mjoin.php", "user=" + Uri.EscapeDataString(this.txtUser.Text));
                string printerId = Utils.RegMatch("printerid:\"(.*?)\"", responseText);
                // An empty match means the reply carried no printerid, so the raw reply is shown
                // as the error and nothing is saved.
                if (printerId.Length == 0)
                {
                    MessageBox.Show(responseText);
                    return;
                }
                Settings.Default.mUser = this.txtUser.Text;
                Settings.Default.mId = printerId;
                Settings.Default.mPass = Utils.RegMatch("token:\"(.*?)\"", responseText);
                Settings.Default.Save();
                MessageBox.Show("申请成功,机器ID:" + printerId);
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
