public sealed class TankSelectionDialog : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.ListBox listBox2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;

    public TankSelectionDialog()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.button1 = new System.Windows.Forms.Button();
        this.listBox1 = new System.Windows.Forms.ListBox();
        this.listBox2 = new System.Windows.Forms.ListBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.button1.Location = new System.Drawing.Point(52, 268);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(79, 27);
        this.button1.TabIndex = 1;
        this.button1.Text = "Done";
        this.button1.UseVisualStyleBackColor = true;
        // 
        // listBox1
        // 
        this.listBox1.FormattingEnabled = true;
        this.listBox1.Items.AddRange(new object[] {
        "Listed",
        "",
        "File",
        "",
        "Call",
        "",
        "Version",
        "",
        "Date",
        "",
        "MD5",
        "",
        "SHA-256",
        "",
        ResourceStrings2.er(-271357254)});
        this.listBox1.Location = new System.Drawing.Point(12, 39);
        this.listBox1.Name = "listBox1";
        this.listBox1.Size = new System.Drawing.Size(44, 212);
        this.listBox1.TabIndex = 2;
        // 
        // listBox2
        // 
        this.listBox2.FormattingEnabled = true;
        this.listBox2.Items.AddRange(new object[] {
        ResourceStrings2.er(-271357574),
        "",
        ResourceStrings2.er(-271357554),
        "",
        ResourceStrings2.er(-271357533),
        "",
        ResourceStrings2.er(-271357520),
        "",
        ResourceStrings2.er(-271357497),
        "",
        ResourceStrings2.er(-271357477),
        "",
        ResourceStrings2.er(-271357458),
        "",
        ResourceStrings2.er(-271357950)});
        this.listBox2.Location = new System.Drawing.Point(74, 39);
        this.listBox2.Name = "listBox2";
        this.listBox2.Size = new System.Drawing.Size(103, 212);
        this.listBox2.TabIndex = 3;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(90, 15);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(64, 13);
        this.label1.TabIndex = 4;
        this.label1.Text = "Version info";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(12, 15);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(44, 13);
        this.label2.TabIndex = 5;
        this.label2.Text = "Version";
        // 
        // TankSelectionDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(193, 311);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.listBox2);
        this.Controls.Add(this.listBox1);
        this.Controls.Add(this.button1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = "ProgramInfo";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Production Info";
        this.TopMost = true;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
