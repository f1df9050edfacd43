using System;
using System.Drawing;
using System.Windows.Forms;
using Library;

///////////////
//NAMESPACE LIBRARY
///////////////
namespace Library
{

  ///////////////
  //PUBLIC CLASS FORM OPTION
  ///////////////
  //Dialog that lets the user choose one of some options.
  public class FormOption : Form
  {
    ///////////////
    //CLASS VARIABLES
    ///////////////
    private RadioButton[] options;


    ///////////////
    //CONSTRUCTOR
    ///////////////
    //Initialize a new instance of the FormOption class, one choice a option.
    public FormOption(string[] options)
    {
      //Declare
      Button b = new Button();
      int y = 12;


      //Options
      this.options = new RadioButton[options.Length];
      for (int x = 0; x < options.Length; x++)
      {
        this.options[x] = new RadioButton();
        this.options[x].Text = options[x];
        this.options[x].AutoSize = true;
        this.options[x].Location = new Point(12, y);
        this.Controls.Add(this.options[x]);
        y += 24;
      }

      //OK button
      b.Text = "OK";
      b.DialogResult = DialogResult.OK;
      b.Location = new Point(12, y + 8);
      this.Controls.Add(b);
      this.AcceptButton = b;

      //Form
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.AutoSize = true;
      this.ClientSize = new Size(240, y + 44);

    } //End Method


    ///////////////
    //PUBLIC PROPERTY
    ///////////////
    //Index of the chosen option, from 0; -1 for none.
    public int SelNum
    {
      get
      {
        for (int x = 0; x < this.options.Length; x++)
        {
          if (this.options[x].Checked)
            return x;
        }
        return -1;
      }
      set
      {
        if (value >= 0 && value < this.options.Length)
          this.options[value].Checked = true;
      }
    }

  } //End Class

} //End Namespace
