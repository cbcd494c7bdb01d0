/*
 * Shows a small window with a header, an icon and a block of text, which callers fill through
 * SetHeader, SetIcon and SetText. Only a shortcut command with ID "OK" records Buttons.OK as the
 * result, finishes the window and then raises Closed, so Closed handlers can read DlgResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Paint.Logging;
using DRAVEVIO.Robotics.Paint.TPU.Screens;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators
{
  /// <summary>
  /// Displays information about upgrades
  /// </summary>
  public class TpuWndUpgradeDialogue : TpuWindowBase
  {
    public event EventHandler Closed;
    protected Buttons _dlgResult;
    private System.ComponentModel.IContainer components = null;
    public TpuWndUpgradeDialogue()
    {
      InitializeComponent();
      PriorityLevel = 100;
    }

    /// <summary>
    /// Keeps the default Buttons value until the OK command has been handled.
    /// </summary>
    public Buttons DlgResult { get { return _dlgResult; } }
    private TpuTextBox textBoxText;
    public TpuPictureBox pbImage;
    private TpuLabel lblHeader;
    /// <summary>
    /// Any exception from setting the text is logged and not rethrown, and SetHeader behaves the
    /// same way.
    /// </summary>
    public void SetText(string text)
    {
      try
      {
        this.textBoxText.Text = text;

      }
      catch(Exception ex)
      {
        Log.Exception(ex);
      }
    }

    public void SetHeader(string text)
    {
      try
      {
        lblHeader.Text = text;

      }
      catch(Exception ex)
      {
        Log.Exception(ex);
      }
    }

    public void SetIcon(System.Drawing.Image image)
    {
      pbImage.Image = image;
    }

    public override void OnTpuCommand(DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar.TpuShortcut sender)
    {
      try
      {
        base.OnTpuCommand(sender);

        switch(sender.ID)
        {
          case "OK":
          {
            _dlgResult = Buttons.OK;
            // TpuFinishWindow runs before Closed is raised, so subscribers are notified only after
            // it returns.
            TpuFinishWindow(); 
            if(Closed != null)
            {
              Closed(this, new EventArgs());
            }
            break;
          }
          
          // Any other command ID is ignored here once the base class has handled it.
          default:
          break;
        }

      }
      catch(Exception ex)
      {
        Log.Exception(ex);
      }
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
      this.textBoxText = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuTextBox();
      this.pbImage = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuPictureBox();
      this.lblHeader = new DRAVEVIO.Robotics.Paint.TPU.Controls.TpuLabel();
      this.SuspendLayout();
      // 
      // textBoxText
      // 
      this.textBoxText.Alignment = System.Drawing.StringAlignment.Near;
      this.textBoxText.BackColor = System.Drawing.Color.White;
      this.textBoxText.DoubleBuffered = false;
      this.textBoxText.LineAlignment = System.Drawing.StringAlignment.Near;
      this.textBoxText.Location = new System.Drawing.Point(41, 39);
      this.textBoxText.Name = "textBoxText";
      this.textBoxText.Size = new System.Drawing.Size(276, 150);
      this.textBoxText.TabIndex = 2;
      this.textBoxText.Text = "";
      this.textBoxText.Transparent = true;
      // 
      // pbImage
      // 
      this.pbImage.BackColor = System.Drawing.Color.White;
      this.pbImage.DoubleBuffered = false;
      this.pbImage.Image = null;
      this.pbImage.Location = new System.Drawing.Point(3, 2);
      this.pbImage.Name = "pbImage";
      this.pbImage.Size = new System.Drawing.Size(32, 32);
      this.pbImage.TabIndex = 0;
      this.pbImage.Text = "";
      this.pbImage.Transparent = true;
      // 
      // lblHeader
      // 
      this.lblHeader.Alignment = System.Drawing.StringAlignment.Near;
      this.lblHeader.BackColor = System.Drawing.Color.White;
      this.lblHeader.DoubleBuffered = false;
      this.lblHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this.lblHeader.LineAlignment = System.Drawing.StringAlignment.Center;
      this.lblHeader.Location = new System.Drawing.Point(41, 2);
      this.lblHeader.Name = "lblHeader";
      this.lblHeader.Size = new System.Drawing.Size(276, 32);
      this.lblHeader.TabIndex = 1;
      this.lblHeader.Transparent = true;
      // 
      // TpuWndUpgradeDialogue
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.lblHeader);
      this.Controls.Add(this.textBoxText);
      this.Controls.Add(this.pbImage);
      this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this.Name = "TpuWndModeChanged";
      this.Size = new System.Drawing.Size(320, 192);
      this.ResumeLayout(false);

    }
  }
}
