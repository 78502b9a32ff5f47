/*
 * Builds a fixed-size settings dialog in code, fills its two combo boxes, check box and text box
 * from the instrument settings file when the form loads, and writes all four back under one
 * section when Save is clicked. Init lays out the controls and wires the handlers in the
 * constructor. The Load handler then calls GetSetting, so stored values replace the text Init
 * assigned. SetSetting and GetSetting use the same section and key strings in pairs, and a missing
 * key falls back to a fixed default. A small button opens TankSelectionDialog modally and disposes
 * it afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility;

/// <summary>
/// Settings dialog that loads its four values from the instrument settings file when it opens and
/// writes them back on Save. Both combo boxes offer the same eight entries, so either
/// default must be one of them.
/// </summary>
public sealed partial class SettingsForm : Form
{
	/// <summary>
	/// Container for designer components; Dispose releases it only when it is non-null.
	/// </summary>
	private IContainer components;

	private Button Save;

	private Button btnCancel;

	private GroupBox groupBox1;

	/// <summary>
	/// Its Checked state is stored as the text from Boolean.ToString, which GetSetting parses back
	/// with Convert.ToBoolean.
	/// </summary>
	private CheckBox CInternal;

	private GroupBox groupBox2;

	/// <summary>
	/// Free text written to the settings file as typed; nothing checks its content before
	/// SetSetting stores it.
	/// </summary>
	private TextBox TexTCC1;

	private Label labCC1;

	private Label label17;

	private GroupBox groupBox3;

	private Button button3;

	/// <summary>
	/// DropDownList style, so the user can only pick one of the eight entries and cannot type a
	/// value.
	/// </summary>
	private ComboBox ComboEquip2;

	private Label label3;

	private ComboBox ComboEquip3;

	private Label label4;

	public SettingsForm()
	{
		Init();
	}

	private void SetSetting()
	{
		// All four writes share the section key and differ only in the value key. Each value key
		// must match the one GetSetting reads, or the saved value will not be found when the form
		// next opens.
		IniFiles.WriteInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829207), ComboEquip2.Text);
		IniFiles.WriteInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829240), ComboEquip3.Text);
		// Checked.ToString gives True or False, the text Convert.ToBoolean accepts when GetSetting
		// reads it back.
		IniFiles.WriteInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829260), CInternal.Checked.ToString());
		IniFiles.WriteInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829278), TexTCC1.Text.ToString());
	}

	/// <summary>
	/// Runs once, when the form loads, so returning from the details dialog or from another window
	/// keeps any unsaved edits in this form.
	/// </summary>
	private void GetSetting()
	{
		// Each key is read twice, once to test for null and once to take the value. A null result
		// means the key is absent, and the control gets its default instead.
		if (IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829207)) != null)
		{
			ComboEquip2.Text = IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829207));
		}
		else
		{
			// The default for ComboEquip2 uses a different key from ComboEquip3's default, and
			// both keys are among the combo items built in Init.
			ComboEquip2.Text = ResourceStrings.Get(496829295);
		}
		if (IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829240)) != null)
		{
			ComboEquip3.Text = IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829240));
		}
		else
		{
			ComboEquip3.Text = ResourceStrings.Get(496829287);
		}
		if (IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829278)) != null)
		{
			TexTCC1.Text = IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829278));
		}
		else
		{
			TexTCC1.Text = ResourceStrings.Get(496829311);
		}
		if (IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829260)) != null)
		{
			// Convert.ToBoolean accepts only True or False text, ignoring case and surrounding
			// whitespace; any other stored text throws FormatException out of the Load handler.
			CInternal.Checked = Convert.ToBoolean(IniFiles.ReadInstrumentIni(ResourceStrings.Get(496829190), ResourceStrings.Get(496829260)));
		}
		else
		{
			// A missing key leaves the box unchecked, which is the same state SetSetting records
			// as False.
			CInternal.Checked = false;
		}
	}

	/// <summary>
	/// Wired to the Save button. It persists the values and then closes the form.
	/// </summary>
	private void Save_Click(object sender, EventArgs e)
	{
		// SetSetting runs before Close, so the values are written while the controls still hold
		// them; Close alone does not save.
		SetSetting();
		// No DialogResult is set here, so if the form was shown with ShowDialog, the caller gets
		// Cancel after Save as well as after Cancel.
		Close();
	}

	/// <summary>
	/// Wired to btnCancel, which is the CancelButton. It closes without writing anything.
	/// </summary>
	private void btnCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Hooked to the form's Load event in Init.
	/// </summary>
	private void SettingsForm_Load(object sender, EventArgs e)
	{
		GetSetting();
	}

	private void Button3_Click(object sender, EventArgs e)
	{
		TankSelectionDialog frmDetails = new TankSelectionDialog();
		// The dialog's result is not read, so nothing it returns changes this form's controls.
		frmDetails.ShowDialog();
		// A form closed after ShowDialog is not disposed automatically, so Dispose is called here
		// to release its window and controls.
		frmDetails.Dispose();
	}

	protected override void Dispose(bool disposing)
	{
		// The components container is disposed only on an explicit Dispose call, not on a
		// finalizer call with disposing false.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void Init()
	{
		// Every control is created before any property is set, because the group boxes add child
		// controls that must already exist.
		Save = new System.Windows.Forms.Button();
		btnCancel = new System.Windows.Forms.Button();
		groupBox1 = new System.Windows.Forms.GroupBox();
		CInternal = new System.Windows.Forms.CheckBox();
		groupBox2 = new System.Windows.Forms.GroupBox();
		labCC1 = new System.Windows.Forms.Label();
		TexTCC1 = new System.Windows.Forms.TextBox();
		label17 = new System.Windows.Forms.Label();
		groupBox3 = new System.Windows.Forms.GroupBox();
		ComboEquip3 = new System.Windows.Forms.ComboBox();
		label4 = new System.Windows.Forms.Label();
		button3 = new System.Windows.Forms.Button();
		ComboEquip2 = new System.Windows.Forms.ComboBox();
		label3 = new System.Windows.Forms.Label();
		// Layout is suspended on each container while sizes and positions are set, so the form
		// lays out once at the end instead of after every assignment.
		groupBox1.SuspendLayout();
		groupBox2.SuspendLayout();
		groupBox3.SuspendLayout();
		SuspendLayout();
		Save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		Save.Location = new System.Drawing.Point(11, 246);
		Save.Name = ResourceStrings.Get(496829323);
		Save.Size = new System.Drawing.Size(79, 27);
		Save.TabIndex = 0;
		Save.Text = ResourceStrings.Get(496829317);
		Save.UseVisualStyleBackColor = true;
		Save.Click += new System.EventHandler(Save_Click);
		// This DialogResult makes a click close the form when it is shown modally, even without
		// the Close call in the Click handler.
		btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		btnCancel.Location = new System.Drawing.Point(171, 245);
		btnCancel.Name = ResourceStrings.Get(496829342);
		btnCancel.Size = new System.Drawing.Size(81, 29);
		btnCancel.TabIndex = 1;
		btnCancel.Text = ResourceStrings.Get(496829356);
		btnCancel.UseVisualStyleBackColor = true;
		btnCancel.Click += new System.EventHandler(btnCancel_Click);
		groupBox1.Controls.Add(CInternal);
		groupBox1.Location = new System.Drawing.Point(12, 102);
		groupBox1.Name = ResourceStrings.Get(496829371);
		groupBox1.Size = new System.Drawing.Size(240, 55);
		groupBox1.TabIndex = 29;
		groupBox1.TabStop = false;
		groupBox1.Text = ResourceStrings.Get(496829387);
		CInternal.AutoSize = true;
		CInternal.Location = new System.Drawing.Point(11, 26);
		CInternal.Name = ResourceStrings.Get(496829394);
		CInternal.Size = new System.Drawing.Size(109, 17);
		CInternal.TabIndex = 1;
		CInternal.Text = ResourceStrings.Get(496829414);
		CInternal.UseVisualStyleBackColor = true;
		groupBox2.Controls.Add(labCC1);
		groupBox2.Controls.Add(TexTCC1);
		groupBox2.Controls.Add(label17);
		groupBox2.Location = new System.Drawing.Point(12, 173);
		groupBox2.Name = ResourceStrings.Get(496828943);
		groupBox2.Size = new System.Drawing.Size(240, 57);
		groupBox2.TabIndex = 30;
		groupBox2.TabStop = false;
		groupBox2.Text = ResourceStrings.Get(496828959);
		labCC1.AutoSize = true;
		labCC1.Location = new System.Drawing.Point(156, 25);
		labCC1.Name = ResourceStrings.Get(496828960);
		labCC1.Size = new System.Drawing.Size(40, 13);
		labCC1.TabIndex = 2;
		labCC1.Text = ResourceStrings.Get(496828991);
		TexTCC1.Location = new System.Drawing.Point(99, 22);
		TexTCC1.Name = ResourceStrings.Get(496829005);
		TexTCC1.Size = new System.Drawing.Size(45, 20);
		TexTCC1.TabIndex = 1;
		TexTCC1.Text = ResourceStrings.Get(496829020);
		TexTCC1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		label17.AutoSize = true;
		label17.Location = new System.Drawing.Point(7, 25);
		label17.Name = ResourceStrings.Get(496829032);
		label17.Size = new System.Drawing.Size(76, 13);
		label17.TabIndex = 0;
		label17.Text = ResourceStrings.Get(496829031);
		groupBox3.Controls.Add(ComboEquip3);
		groupBox3.Controls.Add(label4);
		groupBox3.Controls.Add(button3);
		groupBox3.Controls.Add(ComboEquip2);
		groupBox3.Controls.Add(label3);
		groupBox3.Location = new System.Drawing.Point(12, 12);
		groupBox3.Name = ResourceStrings.Get(496829067);
		groupBox3.Size = new System.Drawing.Size(240, 84);
		groupBox3.TabIndex = 31;
		groupBox3.TabStop = false;
		groupBox3.Text = ResourceStrings.Get(496829083);
		// Items are added here in Init, before Load fires, so the Text values assigned by
		// GetSetting can match an existing entry.
		ComboEquip3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		ComboEquip3.FormattingEnabled = true;
		ComboEquip3.Items.AddRange(new object[8]
		{
			ResourceStrings.Get(496829076),
			ResourceStrings.Get(496829295),
			ResourceStrings.Get(496829287),
			ResourceStrings.Get(496829100),
			ResourceStrings.Get(496829092),
			ResourceStrings.Get(496829116),
			ResourceStrings.Get(496829108),
			ResourceStrings.Get(496829132)
		});
		ComboEquip3.Location = new System.Drawing.Point(109, 51);
		ComboEquip3.MaxDropDownItems = 2;
		ComboEquip3.Name = ResourceStrings.Get(496829124);
		ComboEquip3.Size = new System.Drawing.Size(52, 21);
		ComboEquip3.TabIndex = 8;
		label4.AutoSize = true;
		label4.Location = new System.Drawing.Point(6, 54);
		label4.Name = ResourceStrings.Get(496829142);
		label4.Size = new System.Drawing.Size(87, 13);
		label4.TabIndex = 7;
		label4.Text = ResourceStrings.Get(496829157);
		button3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		button3.Location = new System.Drawing.Point(177, 21);
		button3.Name = ResourceStrings.Get(496828682);
		button3.Size = new System.Drawing.Size(28, 23);
		button3.TabIndex = 2;
		button3.Text = ResourceStrings.Get(496828696);
		button3.UseVisualStyleBackColor = true;
		button3.Click += new System.EventHandler(Button3_Click);
		ComboEquip2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		ComboEquip2.FormattingEnabled = true;
		ComboEquip2.Items.AddRange(new object[8]
		{
			ResourceStrings.Get(496829076),
			ResourceStrings.Get(496829295),
			ResourceStrings.Get(496829287),
			ResourceStrings.Get(496829100),
			ResourceStrings.Get(496829092),
			ResourceStrings.Get(496829116),
			ResourceStrings.Get(496829108),
			ResourceStrings.Get(496829132)
		});
		ComboEquip2.Location = new System.Drawing.Point(110, 22);
		ComboEquip2.MaxDropDownItems = 2;
		ComboEquip2.Name = ResourceStrings.Get(496828688);
		ComboEquip2.Size = new System.Drawing.Size(52, 21);
		ComboEquip2.TabIndex = 6;
		label3.AutoSize = true;
		label3.Location = new System.Drawing.Point(7, 25);
		label3.Name = ResourceStrings.Get(496828707);
		label3.Size = new System.Drawing.Size(80, 13);
		label3.TabIndex = 2;
		label3.Text = ResourceStrings.Get(496828734);
		// Enter triggers Save_Click through AcceptButton and Escape triggers btnCancel through
		// CancelButton. This matters because ControlBox is turned off below, so the title bar has
		// no close box.
		AcceptButton = Save;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = btnCancel;
		base.ClientSize = new System.Drawing.Size(266, 290);
		base.ControlBox = false;
		base.Controls.Add(groupBox3);
		base.Controls.Add(groupBox2);
		base.Controls.Add(groupBox1);
		base.Controls.Add(btnCancel);
		base.Controls.Add(Save);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		// The form name doubles as the settings file section used in SetSetting and GetSetting, so
		// renaming the form moves where its settings are stored.
		base.Name = ResourceStrings.Get(496829190);
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		// CenterParent takes effect when the form is shown with an owner, as with ShowDialog from
		// another form.
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = ResourceStrings.Get(496828740);
		base.TopMost = true;
		// Load is hooked last, and GetSetting runs on first show, after every control and combo
		// item exists.
		base.Load += new System.EventHandler(SettingsForm_Load);
		// The containers resume in the order they were suspended, with the form last, so the
		// single layout pass sees their final sizes.
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		groupBox2.ResumeLayout(false);
		groupBox2.PerformLayout();
		groupBox3.ResumeLayout(false);
		groupBox3.PerformLayout();
		ResumeLayout(false);
	}
}
