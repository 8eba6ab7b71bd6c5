/*
 * Wizard page where the user either picks an existing archive location from a drop-down or ticks a
 * box to create a new one. The drop-down lists the supplied locations after a placeholder at index
 * 0, and the shared Archive's current location is preselected by name. Selection changes and
 * checkbox toggles are passed on as events to any subscriber. The chosen location is written back
 * into the same Archive object the caller passed in.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
 public class ArchiveForm : System.Windows.Forms.UserControl, WizardForm
 {
  public event CreateNewEventHandler    CreateLocationCheckChanged;
  public event ArchiveFormEventHandler    ArchiveLocationChanged;

  private System.Windows.Forms.ComboBox ArchiveLocationDrp;
  private System.Windows.Forms.Label ArchiveLocationLbl;
  private System.ComponentModel.Container components = null;
  private System.Windows.Forms.CheckBox NewArhiveLocChkBox;
  private Archive RootArchiveLocation;
  private ArrayList Locations;
  private string title;

  public ArchiveForm(Archive theArchive,ArrayList theLocations)
  {
   //
   // Required for Windows Form Designer support
   //
   InitializeComponent();

   RootArchiveLocation = theArchive;
   // A fresh list is built so the placeholder never lands in the caller's collection. The
   // placeholder holds index 0, which GetLocation and ValidateForm treat as no choice.
   Locations = new ArrayList();
   Locations.Add("<---Select--->");
   Locations.AddRange(theLocations);

   InitializeArchiveForm();
  }

  public void SetTitle(string theTitle)
  {
   title = theTitle;
  }

  public string GetTitle()
  {
   return title;
  }

  public void SetArchiveLocation(Location archiveLocation)
  {
   RootArchiveLocation.ArchiveLocation = archiveLocation;
  }
  public Location GetLocation()
  {
   // Index 0 holds the placeholder string, not a Location, so it maps to null instead of being
   // cast.
   if(ArchiveLocationDrp.SelectedIndex != 0)
    return (Location)ArchiveLocationDrp.SelectedValue;
   else 
    return null;
  }
  public Archive GetArchive()
  {
   return RootArchiveLocation;
  }
  protected override void Dispose( bool disposing )
  {
   if( disposing )
   {
    if(components != null)
    {
     components.Dispose();
    }
   }
   base.Dispose( disposing );
  }

  #region Component Designer generated code
  /// <summary> 
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
   this.ArchiveLocationDrp = new System.Windows.Forms.ComboBox();
   this.ArchiveLocationLbl = new System.Windows.Forms.Label();
   this.NewArhiveLocChkBox = new System.Windows.Forms.CheckBox();
   this.SuspendLayout();
   // 
   // ArchiveLocationDrp
   // 
   this.ArchiveLocationDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
   this.ArchiveLocationDrp.Location = new System.Drawing.Point(16, 32);
   this.ArchiveLocationDrp.Name = "ArchiveLocationDrp";
   this.ArchiveLocationDrp.Size = new System.Drawing.Size(128, 21);
   this.ArchiveLocationDrp.TabIndex = 12;
   this.ArchiveLocationDrp.SelectedIndexChanged += new System.EventHandler(this.ArchiveLocationDrp_SelectedIndexChanged);
   // 
   // ArchiveLocationLbl
   // 
   this.ArchiveLocationLbl.Location = new System.Drawing.Point(16, 16);
   this.ArchiveLocationLbl.Name = "ArchiveLocationLbl";
   this.ArchiveLocationLbl.Size = new System.Drawing.Size(120, 16);
   this.ArchiveLocationLbl.TabIndex = 11;
   this.ArchiveLocationLbl.Text = "&Archive Location";
   // 
   // NewArhiveLocChkBox
   // 
   this.NewArhiveLocChkBox.Location = new System.Drawing.Point(16, 56);
   this.NewArhiveLocChkBox.Name = "NewArhiveLocChkBox";
   this.NewArhiveLocChkBox.Size = new System.Drawing.Size(168, 16);
   this.NewArhiveLocChkBox.TabIndex = 13;
   this.NewArhiveLocChkBox.Text = "New A&rchive Location";
   this.NewArhiveLocChkBox.CheckedChanged += new System.EventHandler(this.NewArhiveLocChkBox_CheckedChanged);
   // 
   // ArchiveForm
   // 
   this.Controls.Add(this.ArchiveLocationDrp);
   this.Controls.Add(this.ArchiveLocationLbl);
   this.Controls.Add(this.NewArhiveLocChkBox);
   this.Name = "ArchiveForm";
   this.Size = new System.Drawing.Size(216, 96);
   this.Load += new System.EventHandler(this.ArchiveForm_Load);
   this.ResumeLayout(false);

  }
  #endregion

  private void InitializeArchiveForm()
  {
   ArchiveLocationDrp.DataSource = Locations;
   // ArchiveLocation must be non-null. If no item's text matches its Name, FindStringExact yields
   // -1 and the list is left with no selection.
   ArchiveLocationDrp.SelectedIndex = ArchiveLocationDrp.FindStringExact(RootArchiveLocation.ArchiveLocation.Name);
  }
  private void ArchiveForm_Load(object sender, System.EventArgs e)
  {
  }
  
  public bool ValidateForm()
  {
   if(ArchiveLocationDrp.SelectedIndex == 0 && !NewArhiveLocChkBox.Checked)
   {
    MessageBox.Show("Please select Archive location or check 'New Archive Location'","Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
    ArchiveLocationDrp.Focus();
    return false;
   }
   return true;
  }

  private void NewArhiveLocChkBox_CheckedChanged(object sender, System.EventArgs e)
  {
   if(NewArhiveLocChkBox.Checked)
    ArchiveLocationDrp.Enabled = false;
   else 
    ArchiveLocationDrp.Enabled = true;
   if(CreateLocationCheckChanged != null)
   {
    CreateLocationCheckChanged(this,NewArhiveLocChkBox.Checked);
   }
   
  }

  private void ArchiveLocationDrp_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   // The null check matters because binding the list in the constructor can raise
   // SelectedIndexChanged before anyone has subscribed.
   if(ArchiveLocationChanged != null)
   {
    ArchiveLocationChanged(this);
   }
  }


 }
}
