/*
 * Shows a modal password prompt with two panels of the same size: one to enter a password or skip,
 * one to give the current password plus a new one typed twice. Handlers switch the visible panel
 * and move AcceptButton, so Enter presses the button on the shown panel. Each accepted path fills
 * Result, Password and, for a change, Key before setting DialogResult to OK, which closes the
 * form. A close from the window's close box clears Password and reports Cancel instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Vault.Dialogs {
internal class PasswordDialog : Form {
private IContainer components;
private Panel changePanel;
private Button backButton;
private TextBox confirmTextBox;
private Label confirmLabel;
private TextBox currentPasswordTextBox;
private Label currentPasswordLabel;
private Button changeButton;
private TextBox newPasswordTextBox;
private Label newPasswordLabel;
private Panel headerPanel;
private Label messageLabel;
private Label titleLabel;
private Panel loginPanel;
private LinkLabel changePasswordLinkLabel;
private LinkLabel skipLinkLabel;
private Button okButton;
private TextBox passwordTextBox;
private Label passwordLabel;
private CheckBox showPasswordCheckBox;
private CheckBox showChangeCheckBox;
public PasswordResult Result {
get;
internal set;
}
public string Password {
get;
internal set;
}
public string Key {
get;
internal set;
}
/// <summary>
/// The designer places changePanel at x=310, so both panels are moved to x=0 to overlap, and the
/// login panel is shown first.
/// </summary>
public PasswordDialog(string message) {
StartupSetup.ngDdj4oUQv();
InitializeComponent();
loginPanel.Left = 0;
changePanel.Left = 0;
loginPanel.Visible = true;
changePanel.Visible = false;
AcceptButton = okButton;
messageLabel.Text = (message);
}
/// <summary>
/// Whitespace counts as empty: "   " shows the error box, and the dialog stays open because
/// DialogResult is not set.
/// </summary>
void OkButton_Click (object sender, EventArgs e ) {
if (!string.IsNullOrWhiteSpace(passwordTextBox.Text)) {
Result = PasswordResult.Entered;
Password = (passwordTextBox.Text);
DialogResult = DialogResult.OK;
}
else  {
MessageBox.Show(TextResources.W0mLdKPtLw(-1859456938 ^ -1859456938), TextResources.W0mLdKPtLw(unchecked(44620256 - 551397675) ^ -506777355), MessageBoxButtons.OK, MessageBoxIcon.Hand);
}
}
/// <summary>
/// Password is empty yet DialogResult is still OK, so only Result tells a skip apart from an
/// entered password.
/// </summary>
void SkipLinkLabel_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e ) {
Result = PasswordResult.Skipped;
Password = string.Empty;
DialogResult = DialogResult.OK;
}
void ChangePasswordLinkLabel_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e) {
loginPanel.Visible = false;
changePanel.Visible = true;
AcceptButton = changeButton;
}
/// <summary>
/// All three fields must be non-blank, then the two new entries must match exactly, case included.
/// The current password goes to Password and the new one to Key.
/// </summary>
void ChangeButton_Click (object sender, EventArgs e ) {
if (!string.IsNullOrWhiteSpace(currentPasswordTextBox.Text) && !string.IsNullOrWhiteSpace(newPasswordTextBox.Text) && !string.IsNullOrWhiteSpace(confirmTextBox.Text)) {
if (newPasswordTextBox.Text.Equals(confirmTextBox.Text)) {
Result = PasswordResult.Changed;
Password = (currentPasswordTextBox.Text);
Key = (newPasswordTextBox.Text);
DialogResult = DialogResult.OK;
}
else  {
MessageBox.Show(TextResources.W0mLdKPtLw(-1009432701 ^ -865299203 ^ 263836452), TextResources.W0mLdKPtLw(-146160014 << 1 ^ -292320092), MessageBoxButtons.OK, MessageBoxIcon.Hand);
}
}
else  {
MessageBox.Show(TextResources.W0mLdKPtLw(-146160014 << 1 ^ -292320226), TextResources.W0mLdKPtLw(-1330554875 ^ -1330554811), MessageBoxButtons.OK, MessageBoxIcon.Hand);
}
}
void BackButton_Click (object sender, EventArgs e ) {
loginPanel.Visible = true;
changePanel.Visible = false;
AcceptButton = okButton;
}
void PasswordDialog_FormClosing (object sender, FormClosingEventArgs e ) {
if (e.CloseReason.Equals(CloseReason.UserClosing)) {
e.Cancel = false;
}
}
void ShowPasswordCheckBox_CheckedChanged (object sender, EventArgs e ) {
passwordTextBox.UseSystemPasswordChar = !showPasswordCheckBox.Checked;
}
void ShowChangeCheckBox_CheckedChanged (object sender, EventArgs e ) {
currentPasswordTextBox.UseSystemPasswordChar = !showChangeCheckBox.Checked;
newPasswordTextBox.UseSystemPasswordChar = !showChangeCheckBox.Checked;
confirmTextBox.UseSystemPasswordChar = !showChangeCheckBox.Checked;
}
/// <summary>
/// Result and Key keep whatever earlier handlers set; only Password and DialogResult are reset
/// here.
/// </summary>
void PasswordDialog_FormClosed (object sender, FormClosedEventArgs e ) {
if (e.CloseReason.Equals(CloseReason.UserClosing)) {
Password = string.Empty;
DialogResult = DialogResult.Cancel;
}
}
protected override void Dispose(bool disposing) {
if (disposing && ((components)!=(null))) {
components.Dispose();
}
base.Dispose(disposing);
}
/// <summary>
/// Both panels are 380 by 260 at y=70, below the 70-pixel header, and layout stays suspended until
/// every control is configured.
/// </summary>
void InitializeComponent() {
this.changePanel = new Panel();
this.showChangeCheckBox = new CheckBox();
this.backButton = new Button();
this.confirmTextBox = new TextBox();
this.confirmLabel = new Label();
this.currentPasswordTextBox = new TextBox();
this.currentPasswordLabel = new Label();
this.changeButton = new Button();
this.newPasswordTextBox = new TextBox();
this.newPasswordLabel = new Label();
this.headerPanel = new Panel();
this.messageLabel = new Label();
this.titleLabel = new Label();
this.loginPanel = new Panel();
this.showPasswordCheckBox = new CheckBox();
this.changePasswordLinkLabel = new LinkLabel();
this.skipLinkLabel = new LinkLabel();
this.okButton = new Button();
this.passwordTextBox = new TextBox();
this.passwordLabel = new Label();
this.changePanel.SuspendLayout();
this.headerPanel.SuspendLayout();
this.loginPanel.SuspendLayout();
this.SuspendLayout();
//
// changePanel
//
this.changePanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
| AnchorStyles.Right);
this.changePanel.Controls.Add(this.showChangeCheckBox);
this.changePanel.Controls.Add(this.backButton);
this.changePanel.Controls.Add(this.confirmTextBox);
this.changePanel.Controls.Add(this.confirmLabel);
this.changePanel.Controls.Add(this.currentPasswordTextBox);
this.changePanel.Controls.Add(this.currentPasswordLabel);
this.changePanel.Controls.Add(this.changeButton);
this.changePanel.Controls.Add(this.newPasswordTextBox);
this.changePanel.Controls.Add(this.newPasswordLabel);
this.changePanel.Location = new System.Drawing.Point(310, 70);
this.changePanel.Name = (TextResources.W0mLdKPtLw(1765054547 << 4 ^ -1823898498));
this.changePanel.Size = new System.Drawing.Size(380, 260);
this.changePanel.TabIndex = 15;
//
// showChangeCheckBox
//
this.showChangeCheckBox.AutoSize = true;
this.showChangeCheckBox.Location = new System.Drawing.Point(35, 53);
this.showChangeCheckBox.Name = (TextResources.W0mLdKPtLw(-1390146033 ^ -1390145685));
this.showChangeCheckBox.Size = new System.Drawing.Size(99, 17);
this.showChangeCheckBox.TabIndex = 6;
this.showChangeCheckBox.Text = (TextResources.W0mLdKPtLw(1816112602 << 3 ^ 1643999064));
this.showChangeCheckBox.UseVisualStyleBackColor = true;
this.showChangeCheckBox.CheckedChanged += new EventHandler(ShowChangeCheckBox_CheckedChanged);
//
// backButton
//
this.backButton.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(~1016501181 ^ -1016500754), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.backButton.Location = new System.Drawing.Point(135, 212);
this.backButton.Name = (TextResources.W0mLdKPtLw(1638468270 ^ 1638468470));
this.backButton.Size = new System.Drawing.Size(81, 33);
this.backButton.TabIndex = 10;
this.backButton.Text = (TextResources.W0mLdKPtLw(unchecked(-933757098 - 89445014) ^ -1023202002));
this.backButton.UseVisualStyleBackColor = true;
this.backButton.Click += new EventHandler(BackButton_Click);
//
// confirmTextBox
//
this.confirmTextBox.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(898684393 ^ 898683973),9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.confirmTextBox.Location = new System.Drawing.Point(25, 172);
this.confirmTextBox.Name = (TextResources.W0mLdKPtLw(-635622486 ^ -635622998));
this.confirmTextBox.Size = new System.Drawing.Size(280, 22);
this.confirmTextBox.TabIndex = 8;
this.confirmTextBox.UseSystemPasswordChar = true;
//
// confirmLabel
//
this.confirmLabel.AutoSize = true;
this.confirmLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(360463771 >> 4 ^ 22528629), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.confirmLabel.Location = new System.Drawing.Point(25, 152);
this.confirmLabel.Name = (TextResources.W0mLdKPtLw(284239031 << 4 ^ 252856666));
this.confirmLabel.Size = new System.Drawing.Size(190, 16);
this.confirmLabel.TabIndex = 19;
this.confirmLabel.Text = (TextResources.W0mLdKPtLw(-712115119 ^ -712114683));
//
// currentPasswordTextBox
//
this.currentPasswordTextBox.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(1402394041 ^ 1402393621),9.75F,System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.currentPasswordTextBox.Location = new System.Drawing.Point(25, 25);
this.currentPasswordTextBox.Name = (TextResources.W0mLdKPtLw(unchecked(1182006929 + -7484852) ^ 1174522459));
this.currentPasswordTextBox.Size = new System.Drawing.Size(280, 22);
this.currentPasswordTextBox.TabIndex = 5;
this.currentPasswordTextBox.UseSystemPasswordChar = true;
//
// currentPasswordLabel
//
this.currentPasswordLabel.AutoSize = true;
this.currentPasswordLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(~422087224 ^ -422087573), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.currentPasswordLabel.Location = new System.Drawing.Point(25, 5);
this.currentPasswordLabel.Name = (TextResources.W0mLdKPtLw(89049756 ^ 89049132));
this.currentPasswordLabel.Size = new System.Drawing.Size(136, 16);
this.currentPasswordLabel.TabIndex = 17;
this.currentPasswordLabel.Text = (TextResources.W0mLdKPtLw(1725072698 ^ 1725073376));
//
// changeButton
//
this.changeButton.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(~422087224 ^ -422087573),9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.changeButton.Location = new System.Drawing.Point(25, 212);
this.changeButton.Name = (TextResources.W0mLdKPtLw(1243323181 ^ 1243322413));
this.changeButton.Size = new System.Drawing.Size(81, 33);
this.changeButton.TabIndex = 9;
this.changeButton.Text = (TextResources.W0mLdKPtLw(unchecked(1278793062 - -1559433876) ^ -1456741140));
this.changeButton.UseVisualStyleBackColor = true;
this.changeButton.Click += new EventHandler(ChangeButton_Click);
//
// newPasswordTextBox
//
this.newPasswordTextBox.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(unchecked(-496844444 + -1683744461) ^ 2114378555),9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.newPasswordTextBox.Location = new System.Drawing.Point(25, 117);
this.newPasswordTextBox.Name = (TextResources.W0mLdKPtLw(~715838931 ^ -715839226));
this.newPasswordTextBox.Size = new System.Drawing.Size(280, 22);
this.newPasswordTextBox.TabIndex = 7;
this.newPasswordTextBox.UseSystemPasswordChar = true;
//
// newPasswordLabel
//
this.newPasswordLabel.AutoSize = true;
this.newPasswordLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(~914989891 ^ -914989808),9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.newPasswordLabel.Location = new System.Drawing.Point(25, 97);
this.newPasswordLabel.Name = (TextResources.W0mLdKPtLw(unchecked(-(1670830957)) ^ -1670830137));
this.newPasswordLabel.Size = new System.Drawing.Size(123, 16);
this.newPasswordLabel.TabIndex = 14;
this.newPasswordLabel.Text = (TextResources.W0mLdKPtLw(778699158 ^ 778699496));
//
// headerPanel
//
this.headerPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
| AnchorStyles.Right);
this.headerPanel.Controls.Add(this.messageLabel);
this.headerPanel.Controls.Add(this.titleLabel);
this.headerPanel.Location = new System.Drawing.Point(0, 0);
this.headerPanel.Name = (TextResources.W0mLdKPtLw(unchecked(-1363842213 - -98397241) ^ -1265445878));
this.headerPanel.Size = new System.Drawing.Size(380, 70);
this.headerPanel.TabIndex = 16;
//
// messageLabel
//
this.messageLabel.AutoSize = true;
this.messageLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(-1192168516 ^ -1642431596 ^ 652904836),9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.messageLabel.Location = new System.Drawing.Point(25, 45);
this.messageLabel.Name = (TextResources.W0mLdKPtLw(-630609256 ^ -1939039884 ^ 1443180632));
this.messageLabel.Size = new System.Drawing.Size(73, 16);
this.messageLabel.TabIndex = 19;
this.messageLabel.Text = (TextResources.W0mLdKPtLw(~1016501181 ^ -1016500330));
//
// titleLabel
//
this.titleLabel.AutoSize = true;
this.titleLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(unchecked(-(1176610933)) ^ -1176611289),9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.titleLabel.Location = new System.Drawing.Point(25, 25);
this.titleLabel.Name = (TextResources.W0mLdKPtLw(-583775226 ^ -583774232));
this.titleLabel.Size = new System.Drawing.Size(58, 16);
this.titleLabel.TabIndex = 18;
this.titleLabel.Text = (TextResources.W0mLdKPtLw(889991597 << 2 ^ -735001926));
//
// loginPanel
//
this.loginPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
| AnchorStyles.Right);
this.loginPanel.Controls.Add(this.showPasswordCheckBox);
this.loginPanel.Controls.Add(this.changePasswordLinkLabel);
this.loginPanel.Controls.Add(this.skipLinkLabel);
this.loginPanel.Controls.Add(this.okButton);
this.loginPanel.Controls.Add(this.passwordTextBox);
this.loginPanel.Controls.Add(this.passwordLabel);
this.loginPanel.Location = new System.Drawing.Point(0, 70);
this.loginPanel.Name = (TextResources.W0mLdKPtLw(unchecked(-496844444 + -1683744461) ^ 2114379401));
this.loginPanel.Size = new System.Drawing.Size(380, 260);
this.loginPanel.TabIndex = 17;
//
// showPasswordCheckBox
//
this.showPasswordCheckBox.AutoSize = true;
this.showPasswordCheckBox.Location = new System.Drawing.Point(35, 53);
this.showPasswordCheckBox.Name = (TextResources.W0mLdKPtLw(1816112602 << 3 ^ 1643997922));
this.showPasswordCheckBox.Size = new System.Drawing.Size(99, 17);
this.showPasswordCheckBox.TabIndex = 1;
this.showPasswordCheckBox.Text = (TextResources.W0mLdKPtLw(unchecked(-190441994 - 752553579) ^ -942995965));
this.showPasswordCheckBox.UseVisualStyleBackColor = true;
this.showPasswordCheckBox.CheckedChanged += new EventHandler(ShowPasswordCheckBox_CheckedChanged);
//
// changePasswordLinkLabel
//
this.changePasswordLinkLabel.AutoSize = true;
this.changePasswordLinkLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(-81434368 ^ -81434452),10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.changePasswordLinkLabel.Location = new System.Drawing.Point(25, 195);
this.changePasswordLinkLabel.Name = (TextResources.W0mLdKPtLw(-1354045905 ^ -1354046875));
this.changePasswordLinkLabel.Size = new System.Drawing.Size(119, 17);
this.changePasswordLinkLabel.TabIndex = 4;
this.changePasswordLinkLabel.TabStop = true;
this.changePasswordLinkLabel.Text = (TextResources.W0mLdKPtLw(unchecked(35379088 - 1543805100) ^ -1508427116));
this.changePasswordLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(ChangePasswordLinkLabel_LinkClicked);
//
// skipLinkLabel
//
this.skipLinkLabel.AutoSize = true;
this.skipLinkLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(unchecked(-738211545 + 1512789116) ^ 774577167),10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.skipLinkLabel.Location = new System.Drawing.Point(25, 155);
this.skipLinkLabel.Name = (TextResources.W0mLdKPtLw(1638468270 ^ 1638469180));
this.skipLinkLabel.Size = new System.Drawing.Size(187, 17);
this.skipLinkLabel.TabIndex = 3;
this.skipLinkLabel.TabStop = true;
this.skipLinkLabel.Text = (TextResources.W0mLdKPtLw(-982189514 ^ -982188416));
this.skipLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(SkipLinkLabel_LinkClicked);
//
// okButton
//
this.okButton.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(-630609256 ^ -1939039884 ^ 1443181120) ,9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.okButton.Location = new System.Drawing.Point(25, 89);
this.okButton.Name = (TextResources.W0mLdKPtLw(-1009432701 ^ -865299203 ^ 263837582));
this.okButton.Size = new System.Drawing.Size(81, 33);
this.okButton.TabIndex = 2;
this.okButton.Text = (TextResources.W0mLdKPtLw(-1138363173 ^ -1138363937));
this.okButton.UseVisualStyleBackColor = true;
this.okButton.Click += new EventHandler(OkButton_Click);
//
// passwordTextBox
//
this.passwordTextBox.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(1788295654 ^ 1788295242),9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.passwordTextBox.Location = new System.Drawing.Point(25, 25);
this.passwordTextBox.Name = (TextResources.W0mLdKPtLw(-513660357 ^ 411740908 ^ -102201917));
this.passwordTextBox.Size = new System.Drawing.Size(280, 22);
this.passwordTextBox.TabIndex = 0;
this.passwordTextBox.UseSystemPasswordChar = true;
//
// passwordLabel
//
this.passwordLabel.AutoSize = true;
this.passwordLabel.Font = new System.Drawing.Font(TextResources.W0mLdKPtLw(1259568718 ^ 1259569122),9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.passwordLabel.Location = new System.Drawing.Point(25, 5);
this.passwordLabel.Name = (TextResources.W0mLdKPtLw(673646971 ^ 673647683));
this.passwordLabel.Size = new System.Drawing.Size(75, 16);
this.passwordLabel.TabIndex = 9;
this.passwordLabel.Text = (TextResources.W0mLdKPtLw(1127225113 ^ 1127223877));
//
// PasswordDialog
//
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(384, 331);
this.Controls.Add(this.changePanel);
this.Controls.Add(this.loginPanel);
this.Controls.Add(this.headerPanel);
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = (TextResources.W0mLdKPtLw(unchecked(-(-364672400)) ^ 364671200));
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = (TextResources.W0mLdKPtLw(62651367 ^ 62652003));
this.TopMost = true;
this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(PasswordDialog_FormClosing);
this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(PasswordDialog_FormClosed);
this.changePanel.ResumeLayout(false);
this.changePanel.PerformLayout();
this.headerPanel.ResumeLayout(false);
this.headerPanel.PerformLayout();
this.loginPanel.ResumeLayout(false);
this.loginPanel.PerformLayout();
this.ResumeLayout(false);

}
}
}
