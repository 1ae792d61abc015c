/*
 * A modal print dialog for the active layout's vdPrint printer. Execute builds the form and loads
 * the default margins and the default printer. It then shows the form repeatedly until the user
 * prints or cancels. While the form is open, every control writes straight into the shared vdPrint
 * object, and UpdatePreview pushes the edited text back into it and renders a preview bitmap. A
 * successful print can also insert a block into the drawing that marks the printed window. Picking
 * a window hides the form, gets two points from the drawing, and reopens the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.CommandActions;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace mm
{
	internal class PrintDialog : Form
	{
		/// <summary>
		/// Set by AreaSelect_Click just before the form closes, so Execute can tell a pick request
		/// from a cancel. Execute clears it after each pick attempt.
		/// </summary>
		private bool pick;
		/// <summary>
		/// Window from the last successful pick, in view coordinates. UpdatePreview assigns it to
		/// PrintWindow whenever AreaAll is not checked.
		/// </summary>
		private Box area;
		/// <summary>
		/// Source of the document, the progress indicator and number formatting. Execute assigns it
		/// right after construction, before any handler can run.
		/// </summary>
		private MasterForm master;
		private IContainer components;
		private Button CloseButton;
		private Button PrintButton;
		private PictureBox Preview;
		private TextComboBox PrinterList;
		private TextBox MarginRight;
		private TextBox MarginLeft;
		private TextBox MarginDn;
		private TextBox MarginUp;
		private TextBox ScaleFactor;
		private TextComboBox PaperSize;
		internal ImageList OrientationImages;
		internal ComboBox PaperOrientation;
		private Label PaperLabel;
		private Label PrinterLabel;
		private ToolButton PrinterProperties;
		private ToolTip Tooltip;
		private Label MarginLabel;
		private Label MarginUpLabel;
		private Label MarginDownLabel;
		private Label MarginLeftLabel;
		private Label MarginRightLabel;
		private Label SettingsLabel;
		private ToolButton MarginCenter;
		private ToolButton MarginDefault;
		private ToolButton SettingsBW;
		private ToolButton SettingsImage;
		private Label AreaLabel;
		private Label ScaleLabel;
		private Label ScaleLabel1;
		private ToolButton AreaAll;
		private ToolButton AreaWindow;
		private ToolButton AreaSelect;
		private ToolButton ScaleFit;
		private TableLayoutPanel PrinterPanel;
		private TableLayoutPanel AreaPanel;
		private TableLayoutPanel SettingsPanel;
		private ToolButton AreaBorder;
		private TextBox Copies;
		private Label CopiesLabel;

		public PrintDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns true only when PrintOut reported success. Undo recording is disabled for the
		/// whole session and re-enabled by the PopEnable at the end.
		/// </summary>
		public static bool Execute(MasterForm master)
		{
			bool printout = false;
			Application.DoEvents();
			vdDocument document = master.Document;
			document.UndoHistory.PushEnable(false);
			PrintDialog dialog = new PrintDialog();
			dialog.master = master;
			// A null sender makes Margin_Click skip validation and the preview refresh, so this
			// only fills the four margin boxes from the stored settings.
			dialog.Margin_Click(null, null);
			vdPrint printer = document.ActiveLayOut.Printer;
			// The name is cleared before the library resolves its printer. If that call throws or
			// yields an empty name, the name from a fresh PrinterSettings is used instead.
			printer.PrinterName = "";
			string defaultPrinter = "";
			try
			{
				defaultPrinter = printer.UpdatePrinterFromProperties().PrinterSettings.PrinterName;
			}
			catch
			{
			}
			if (string.IsNullOrEmpty(defaultPrinter))
			{
				PrinterSettings defPrinter = new PrinterSettings();
				defaultPrinter = defPrinter.PrinterName;
			}
			printer.PrintAsAPIWhenPossible = false;
			// Only this one printer is listed for now; PrinterList_DropDown adds the rest later.
			// Setting SelectedIndex raises SelectedIndexChanged, so Button_Click runs
			// UpdatePreview(true). That call refills PaperSize, whose own index change then runs
			// UpdatePreview(false) and draws the first preview.
			dialog.PrinterList.Items.Add((object)defaultPrinter);
			dialog.PrinterList.SelectedIndex = 0;
			bool ready = false;
			PrintDocument printDocument = printer.UpdatePrinterFromProperties();
			if (printDocument != null)
			{
				// The settings are cloned and reassigned, so later edits act on this copy before
				// being read back into the vdPrint properties.
				PrinterSettings printSetting = (PrinterSettings)printDocument.PrinterSettings.Clone();
				printDocument.PrinterSettings = printSetting;
				printer.UpdatePropertiesFromPrinter(printDocument);
			}
			else
			{
				// Without a print document the loop never runs and Execute returns false.
				ready = true;
				MessageBox.Show((IWin32Window)master, "Tulostimeen ei saada yhteyttä.", "Tulostus", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// Each pass shows the form modally. OK prints and ends the loop. A close with pick set
			// runs the corner pick and shows the form again. Any other close ends the loop.
			while (!ready)
			{
				if (dialog.ShowDialog((IWin32Window)master) == DialogResult.OK)
				{
					// The catch keeps an exception from PrintOut from skipping Wait(false).
					master.Progress.Wait(true);
					bool ok = false;
					try
					{
						ok = document.ActiveLayOut.Printer.PrintOut();
					}
					catch
					{
						MessageBox.Show((IWin32Window)master, "Tulostus ei onnistunut.", "Tulostus", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					master.Progress.Wait(false);
					// The border block is added only after a successful print with AreaBorder
					// checked. It goes on the _TULOSTEET layer, which stays the active layer
					// afterwards.
					if (ok && dialog.AreaBorder.Checked)
					{
						string layerName = "_TULOSTEET";
						vdLayer layer = Utility.LayerEnsure(document, layerName);
						document.ActiveLayer = layer;
						// Text height is one twentieth of the window's shorter side. For a 400 by
						// 300 window, fs is 15, the date sits at (15,15) and the right-justified
						// scale text at (385,15).
						double fs = (double)Math.Min(document.ActiveLayOut.Printer.PrintWindow.Height, document.ActiveLayOut.Printer.PrintWindow.Width) / 20d;
						// Entities are placed relative to a block origin of (0,0). The block is
						// later inserted at the window's left-bottom corner, so the rectangle
						// covers exactly the printed window.
						vdBlock block = new vdBlock();
						block.SetUnRegisterDocument(document);
						block.InitializeProperties();
						((vdPrimary)block).setDocumentDefaults();
						vdText timestamp = new vdText();
						timestamp.SetUnRegisterDocument(document);
						timestamp.InitializeProperties();
						((vdPrimary)timestamp).setDocumentDefaults();
						timestamp.Style = document.TextStyles.FindName("_VAKIO");
						timestamp.Height = fs;
						timestamp.InsertionPoint = new gPoint(fs, fs);
						// Day, month and year are joined with dots, without zero padding.
						timestamp.TextString = DateTime.Now.Day.ToString() + "." + DateTime.Now.Month.ToString() + "." + DateTime.Now.Year.ToString();
						((vdPrimary)timestamp).Update();
						block.Entities.AddItem((vdFigure)timestamp);
						vdText scaleinfo = new vdText();
						scaleinfo.SetUnRegisterDocument(document);
						scaleinfo.InitializeProperties();
						((vdPrimary)scaleinfo).setDocumentDefaults();
						scaleinfo.Style = document.TextStyles.FindName("_VAKIO");
						scaleinfo.Height = fs;
						scaleinfo.InsertionPoint = new gPoint(document.ActiveLayOut.Printer.PrintWindow.Width - fs, fs);
						scaleinfo.TextString = "1:" + Utility.NumberFormat(master, document.ActiveLayOut.Printer.PrintScale.Denumerator, Utility.NumberUnit.Scale);
						scaleinfo.HorJustify = VdConstHorJust.vdTextHorRight;
						((vdPrimary)scaleinfo).Update();
						block.Entities.AddItem((vdFigure)scaleinfo);
						vdRect rect = new vdRect();
						rect.SetUnRegisterDocument(document);
						rect.InitializeProperties();
						((vdPrimary)rect).setDocumentDefaults();
						rect.InsertionPoint = new gPoint(0d, 0d);
						rect.Height = document.ActiveLayOut.Printer.PrintWindow.Height;
						rect.Width = document.ActiveLayOut.Printer.PrintWindow.Width;
						((vdPrimary)rect).Update();
						block.Entities.AddItem((vdFigure)rect);
						((vdPrimary)block).Update();
						block.Origin = new gPoint(0d, 0d, 0d);
						// Each successful bordered print adds a new block definition under an
						// unused name starting with MMPRINT_.
						block.Name = Utility.UniqueBlockName(document, "MMPRINT_");
						document.Blocks.AddItem(block);
						gPoint pos = new gPoint();
						pos.x = document.ActiveLayOut.Printer.PrintWindow.Left;
						pos.y = document.ActiveLayOut.Printer.PrintWindow.Bottom;
						document.CommandAction.CmdInsert((object)block.Name, (object)pos, default(FollowMode), (object)null, (object)1d, (object)1d, (object)1d, (object)0d);
					}
					ready = true;
					printout = ok;
				}
				else if (dialog.pick)
				{
					// The first corner comes from getUserPoint. Unless the master is in UCS view,
					// it is converted with World2ViewMatrix to view coordinates, matching the
					// view-CS rectangle call that follows.
					document.Prompt("Ensimmäinen nurkka");
					object pick1 = document.ActionUtility.getUserPoint();
					document.Prompt((string)null);
					if (pick1 != null && pick1 is gPoint)
					{
						gPoint pt = pick1 as gPoint;
						if (!master.UCSView)
						{
							pt = document.World2ViewMatrix.Transform(pt);
						}
						document.Prompt("Toinen nurkka");
						Box box;
						StatusCode ret = document.ActionUtility.getUserRectViewCS(pt, out box);
						document.Prompt((string)null);
						// A failed or cancelled rectangle keeps the previous area. pick is reset
						// either way, so the next plain close ends the loop.
						if (ret == StatusCode.Success)
						{
							dialog.area = box;
							dialog.UpdatePreview(false);
						}
					}
					dialog.pick = false;
				}
				else
				{
					ready = true;
				}
			}
			// The same form instance is reused across several ShowDialog calls, and ShowDialog
			// does not dispose a form, so it is disposed once here.
			dialog.Dispose();
			document.UndoHistory.PopEnable();
			return printout;
		}

		/// <summary>
		/// With full true, this reloads copies, colour and the paper list from the print document
		/// and returns without drawing. Any redraw then comes from the PaperSize index change. With
		/// full false, it writes all control values into the printer and renders the preview.
		/// </summary>
		private void UpdatePreview(bool full)
		{
			vdPrint printer = master.Document.ActiveLayOut.Printer;
			PrintDocument doc = printer.UpdatePrinterFromProperties();
			if (doc == null)
			{
				return;
			}
			if (full)
			{
				TextBox copies = Copies;
				int copies1 = printer.Copies;
				copies.Text = copies1.ToString();
				// Tag keeps the last accepted text; Value_KeyDown restores it on Escape.
				Copies.Tag = (object)Copies.Text;
				printer.OutInBlackWhite = !doc.PrinterSettings.DefaultPageSettings.Color;
				SettingsBW.Checked = printer.OutInBlackWhite;
				string selectPaper = doc.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
				PaperSize.BeginUpdate();
				PaperSize.Items.Clear();
				foreach (string paper in printer.GetPapers())
				{
					PaperSize.Items.Add((object)paper);
				}
				PaperSize.EndUpdate();
				// IndexOf gives -1 when the current paper name is not in the list, which leaves
				// nothing selected.
				PaperSize.SelectedIndex = PaperSize.Items.IndexOf((object)selectPaper);
				return;
			}
			Cursor = Cursors.WaitCursor;
			bool landscape = printer.LandScape;
			// Index 0 is landscape and index 1 is portrait, matching the Items order and
			// OrientationImages. If the index changes, Button_Click writes the same orientation
			// back and runs a nested preview.
			PaperOrientation.SelectedIndex = (!landscape) ? 1 : 0;
			SettingsBW.Checked = printer.OutInBlackWhite;
			doc.PrinterSettings.DefaultPageSettings.Color = !SettingsBW.Checked;
			SettingsImage.Checked = printer.PrintAsAPIWhenPossible;
			vdDocument document = master.Document;
			double margin;
			MARGINS margins = new MARGINS();
			Utility.NumberValidate(document, MarginUp.Text, out margin, 0.0, Utility.NumberUnit.mm, true);
			// Millimetres become hundredths of an inch, with 0.49 added before truncation. For 10
			// mm: 10/25.4*100 = 39.37, plus 0.49 is 39.86, stored as 39. A value too large for int
			// throws OverflowException.
			margins.Top = checked((int)(margin / 25.4 * 100.0 + 0.49));
			Utility.NumberValidate(document, MarginDn.Text, out margin, 0.0, Utility.NumberUnit.mm, true);
			margins.Bottom = checked((int)(margin / 25.4 * 100.0 + 0.49));
			Utility.NumberValidate(document, MarginLeft.Text, out margin, 0.0, Utility.NumberUnit.mm, true);
			margins.Left = checked((int)(margin / 25.4 * 100.0 + 0.49));
			Utility.NumberValidate(document, MarginRight.Text, out margin, 0.0, Utility.NumberUnit.mm, true);
			margins.Right = checked((int)(margin / 25.4 * 100.0 + 0.49));
			printer.margins = margins;
			double copies2;
			// An unparsable count falls back to 1. The checked cast throws above 32767.
			Utility.NumberValidate(document, Copies.Text, out copies2, 1.0, Utility.NumberUnit.Pcs, true);
			printer.Copies = checked((short)copies2);
			if (AreaAll.Checked)
			{
				printer.PrintExtents();
			}
			else
			{
				printer.PrintWindow = area;
			}
			// In fit mode the computed denominator is written back into ScaleFactor. Otherwise the
			// scale becomes 1:n, with n taken from the text and defaulting to 1.
			if (ScaleFit.Checked)
			{
				printer.PrintScaleToFit();
				ScaleFactor.Text = Utility.NumberFormat(master, printer.PrintScale.Denumerator, Utility.NumberUnit.Scale);
			}
			else
			{
				double scale2;
				Utility.NumberValidate(document, ScaleFactor.Text, out scale2, 1.0, Utility.NumberUnit.Scale, true);
				printer.PrintScale.Numerator = 1.0;
				printer.PrintScale.Denumerator = scale2;
			}
			using (Graphics e = Preview.CreateGraphics())
			{
				Preview.Image = (Image)printer.DrawToBitmap(e.DpiY, Preview.DisplayRectangle, false);
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Shared handler for the toggle buttons and the combo boxes' SelectedIndexChanged. It
		/// returns early if the focused text box holds rejected input. update stays true except for
		/// unmatched senders, including a click on an area button that is already checked.
		/// </summary>
		private void Button_Click(object sender, EventArgs e)
		{
			if (!CheckValidation())
			{
				return;
			}
			bool update = true;
			bool full = false;
			vdPrint printer = master.Document.ActiveLayOut.Printer;
			if (sender == (object)PrinterList)
			{
				// A printer change needs the full reload, because paper sizes, copies and colour
				// come from the new printer.
				printer.PrinterName = PrinterList.SelectedItem.ToString();
				update = true;
				full = true;
			}
			else if (sender == (object)PaperSize)
			{
				printer.SelectPaper(PaperSize.SelectedItem.ToString());
				update = true;
			}
			else if (sender == (object)PaperOrientation)
			{
				printer.LandScape = PaperOrientation.SelectedIndex == 0;
				update = true;
			}
			else if (sender == (object)SettingsBW)
			{
				printer.OutInBlackWhite = !printer.OutInBlackWhite;
				update = true;
			}
			else if (sender == (object)SettingsImage)
			{
				printer.PrintAsAPIWhenPossible = !printer.PrintAsAPIWhenPossible;
			}
			else if (sender == (object)AreaAll && !AreaAll.Checked)
			{
				AreaAll.Checked = true;
				AreaWindow.Checked = false;
				AreaSelect.Enabled = false;
			}
			else if (sender == (object)AreaWindow && !AreaWindow.Checked)
			{
				AreaAll.Checked = false;
				AreaWindow.Checked = true;
				AreaSelect.Enabled = true;
			}
			else if (sender == (object)ScaleFit)
			{
				ScaleFit.Checked = !ScaleFit.Checked;
				ScaleFactor.Enabled = !ScaleFit.Checked;
				// Turning fit off skips the redraw. The preview keeps the fitted scale until
				// ScaleFactor is validated.
				update = ScaleFit.Checked;
			}
			else if (sender == (object)AreaBorder)
			{
				AreaBorder.Checked = !AreaBorder.Checked;
			}
			else
			{
				update = false;
			}
			if (update)
			{
				UpdatePreview(full);
			}
		}

		/// <summary>
		/// Each box is parsed, its text is reformatted, and the result is compared with the
		/// printer's current value formatted the same way. The preview is redrawn only when the two
		/// differ. Copies must also be above zero.
		/// </summary>
		private void Value_Validating(object sender, CancelEventArgs e)
		{
			if (sender == (object)Copies)
			{
				double num;
				bool v = Utility.NumberValidate(master.Document, Copies.Text, out num, 0.0, Utility.NumberUnit.Pcs, true);
				v = v && num > 0.0;
				if (v)
				{
					Copies.Text = Utility.NumberFormat(master, num, Utility.NumberUnit.Pcs);
					num = master.Document.ActiveLayOut.Printer.Copies;
					if (!Utility.StringEqual(Copies.Text, Utility.NumberFormat(master, num, Utility.NumberUnit.Pcs)))
					{
						UpdatePreview(false);
					}
					Copies.Tag = (object)Copies.Text;
				}
				else
				{
					e.Cancel = true;
				}
			}
			else if (sender == (object)MarginUp)
			{
				double num2;
				if (Utility.NumberValidate(master.Document, MarginUp.Text, out num2, 0.0, Utility.NumberUnit.mm, true))
				{
					MarginUp.Text = Utility.NumberFormat(master, num2, Utility.NumberUnit.mm);
					// Converts the stored hundredths back to millimetres, so 39 becomes 9.906 mm,
					// before the formatted comparison.
					num2 = (double)master.Document.ActiveLayOut.Printer.margins.Top * 25.4 / 100.0;
					if (!Utility.StringEqual(MarginUp.Text, Utility.NumberFormat(master, num2, Utility.NumberUnit.mm)))
					{
						UpdatePreview(false);
					}
					MarginUp.Tag = (object)MarginUp.Text;
				}
				else
				{
					e.Cancel = true;
				}
			}
			else if (sender == (object)MarginDn)
			{
				double num3;
				if (Utility.NumberValidate(master.Document, MarginDn.Text, out num3, 0.0, Utility.NumberUnit.mm, true))
				{
					MarginDn.Text = Utility.NumberFormat(master, num3, Utility.NumberUnit.mm);
					num3 = (double)master.Document.ActiveLayOut.Printer.margins.Bottom * 25.4 / 100.0;
					if (!Utility.StringEqual(MarginDn.Text, Utility.NumberFormat(master, num3, Utility.NumberUnit.mm)))
					{
						UpdatePreview(false);
					}
					MarginDn.Tag = (object)MarginDn.Text;
				}
				else
				{
					e.Cancel = true;
				}
			}
			else if (sender == (object)MarginLeft)
			{
				double num4;
				if (Utility.NumberValidate(master.Document, MarginLeft.Text, out num4, 0.0, Utility.NumberUnit.mm, true))
				{
					MarginLeft.Text = Utility.NumberFormat(master, num4, Utility.NumberUnit.mm);
					num4 = (double)master.Document.ActiveLayOut.Printer.margins.Left * 25.4 / 100.0;
					if (!Utility.StringEqual(MarginLeft.Text, Utility.NumberFormat(master, num4, Utility.NumberUnit.mm)))
					{
						UpdatePreview(false);
					}
					MarginLeft.Tag = (object)MarginLeft.Text;
				}
				else
				{
					e.Cancel = true;
				}
			}
			else if (sender == (object)MarginRight)
			{
				double num5;
				if (Utility.NumberValidate(master.Document, MarginRight.Text, out num5, 0.0, Utility.NumberUnit.mm, true))
				{
					MarginRight.Text = Utility.NumberFormat(master, num5, Utility.NumberUnit.mm);
					num5 = (double)master.Document.ActiveLayOut.Printer.margins.Right * 25.4 / 100.0;
					if (!Utility.StringEqual(MarginRight.Text, Utility.NumberFormat(master, num5, Utility.NumberUnit.mm)))
					{
						UpdatePreview(false);
					}
					MarginRight.Tag = (object)MarginRight.Text;
				}
				else
				{
					e.Cancel = true;
				}
			}
			else if (sender == (object)ScaleFactor)
			{
				double num6;
				if (Utility.NumberValidate(master.Document, ScaleFactor.Text, out num6, 0.0, Utility.NumberUnit.Scale, true))
				{
					ScaleFactor.Text = Utility.NumberFormat(master, num6, Utility.NumberUnit.Scale);
					num6 = master.Document.ActiveLayOut.Printer.PrintScale.Denumerator;
					if (!Utility.StringEqual(ScaleFactor.Text, Utility.NumberFormat(master, num6, Utility.NumberUnit.Scale)))
					{
						UpdatePreview(false);
					}
				}
				else
				{
					e.Cancel = true;
				}
			}
			// Only the five text-box branches can set Cancel. Other senders arriving through
			// CheckValidation never reach the TextBox cast.
			if (e.Cancel)
			{
				(sender as TextBox).SelectAll();
				Utility.Beep();
			}
		}

		/// <summary>
		/// Runs the validation handler on the focused control directly, so a click acts on
		/// committed values. It returns false only when that control's text was rejected.
		/// </summary>
		private bool CheckValidation()
		{
			if (ActiveControl != null)
			{
				CancelEventArgs e = new CancelEventArgs();
				Value_Validating(ActiveControl, e);
				return !e.Cancel;
			}
			return true;
		}

		private void Value_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Marking Return and Escape as input keys sends them to KeyDown instead of the form's
			// own dialog-key handling, such as CancelButton on Escape.
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
			{
				e.IsInputKey = true;
			}
		}

		private void Value_KeyDown(object sender, KeyEventArgs e)
		{
			Control c = sender as Control;
			if (e.KeyCode == Keys.Return)
			{
				// Return validates in place. A failure is handled inside Value_Validating by
				// selecting the text and beeping.
				Value_Validating(sender, new CancelEventArgs(false));
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				c.Text = (c.Tag as string);
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// MarginCenter reads back the margins that CenterDrawingToPaper set, converted from
		/// hundredths of an inch to millimetres. Any other sender, including null, loads the stored
		/// settings, which default to "10".
		/// </summary>
		private void Margin_Click(object sender, EventArgs e)
		{
			if (sender != null && !CheckValidation())
			{
				return;
			}
			double top = 0.0;
			double bottom = 0.0;
			double left = 0.0;
			double right = 0.0;
			if (sender == (object)MarginCenter)
			{
				vdPrint printer = master.Document.ActiveLayOut.Printer;
				printer.CenterDrawingToPaper();
				top = (double)printer.margins.Top * 25.4 / 100.0;
				bottom = (double)printer.margins.Bottom * 25.4 / 100.0;
				left = (double)printer.margins.Left * 25.4 / 100.0;
				right = (double)printer.margins.Right * 25.4 / 100.0;
			}
			else
			{
				vdDocument document = master.Document;
				top = Utility.NumberValue(document, Utility.SettingRead("Kuva", "Ylä", "10"), Utility.NumberUnit.mm);
				bottom = Utility.NumberValue(document, Utility.SettingRead("Kuva", "Ala", "10"), Utility.NumberUnit.mm);
				left = Utility.NumberValue(document, Utility.SettingRead("Kuva", "Vasen", "10"), Utility.NumberUnit.mm);
				right = Utility.NumberValue(document, Utility.SettingRead("Kuva", "Oikea", "10"), Utility.NumberUnit.mm);
			}
			MarginUp.Text = Utility.NumberFormat(master, top, Utility.NumberUnit.mm);
			MarginDn.Text = Utility.NumberFormat(master, bottom, Utility.NumberUnit.mm);
			MarginLeft.Text = Utility.NumberFormat(master, left, Utility.NumberUnit.mm);
			MarginRight.Text = Utility.NumberFormat(master, right, Utility.NumberUnit.mm);
			MarginUp.Tag = (object)MarginUp.Text;
			MarginDn.Tag = (object)MarginDn.Text;
			MarginLeft.Tag = (object)MarginLeft.Text;
			MarginRight.Tag = (object)MarginRight.Text;
			if (sender != null)
			{
				UpdatePreview(false);
			}
		}

		/// <summary>
		/// Close on a modal form returns a non-OK result; Execute tells a pick from a cancel by the
		/// pick flag.
		/// </summary>
		private void AreaSelect_Click(object sender, EventArgs e)
		{
			if (CheckValidation())
			{
				pick = true;
				Close();
			}
		}

		private void PrinterList_DropDown(object sender, EventArgs e)
		{
			// The list is filled only once, while it still holds just the default printer, and
			// that printer is skipped so it does not appear twice.
			if (PrinterList.Items.Count == 1)
			{
				string defaultPrinter = PrinterList.Text;
				PrinterList.BeginUpdate();
				foreach (string printer in PrinterSettings.InstalledPrinters)
				{
					if (!Utility.StringEqual(printer, defaultPrinter))
					{
						PrinterList.Items.Add((object)printer);
					}
				}
				PrinterList.DropDownWidth = Utility.ListWidth(PrinterList);
				PrinterList.EndUpdate();
			}
		}

		private void PrinterProperties_Click(object sender, EventArgs e)
		{
			if (CheckValidation())
			{
				// BeginInvoke defers the native dialog until the click handling has returned.
				this.BeginInvoke((Delegate)new MethodInvoker(PrinterSetup));
			}
		}

		private void PrinterSetup()
		{
			try
			{
				vdPrint printer = master.Document.ActiveLayOut.Printer;
				PrintDocument doc = printer.UpdatePrinterFromProperties();
				PrinterSettings printer2 = (PrinterSettings)doc.PrinterSettings.Clone();
				PageSettings pg = printer2.DefaultPageSettings;
				IntPtr mem = printer2.GetHdevmode(pg);
				IntPtr mem2 = NativeMethods.GlobalLock(mem);
				Focus();
				// The first call, with no output buffer and mode 0, returns the DEVMODE size. The
				// second call uses mode 14 (input buffer, prompt and output buffer flags) to show
				// the driver dialog and write the result into the new buffer.
				int i = NativeMethods.DocumentPropertiesW(base.Handle, IntPtr.Zero, printer2.PrinterName, IntPtr.Zero, mem2, 0);
				IntPtr intPtr = Marshal.AllocHGlobal(i);
				int ret = NativeMethods.DocumentPropertiesW(base.Handle, IntPtr.Zero, printer2.PrinterName, intPtr, mem2, 14);
				// The edited DEVMODE is copied into both settings objects before the native
				// buffers are freed below.
				printer2.SetHdevmode(intPtr);
				pg.SetHdevmode(intPtr);
				NativeMethods.GlobalUnlock(mem);
				NativeMethods.GlobalFree(mem);
				Marshal.FreeHGlobal(intPtr);
				// A return of 1 is IDOK. Only then are the changes applied and a full reload run,
				// since paper and colour may have changed.
				if (ret == 1)
				{
					doc.PrinterSettings = printer2;
					printer.UpdatePropertiesFromPrinter(doc);
					UpdatePreview(true);
				}
			}
			catch
			{
				MessageBox.Show((IWin32Window)this, "Tulostinasetuksia ei voi muuttaa.", "Tulostus", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Owner-draws each item as its 16-pixel orientation image, with the text 18 pixels to the
		/// right. Highlighting applies only while the list is dropped down. A disabled box gets no
		/// background fill, a greyed image and gray text.
		/// </summary>
		private void PaperOrientation_DrawItem(object sender, DrawItemEventArgs e)
		{
			bool selected = e.State.HasFlag((Enum)DrawItemState.Selected) && PaperOrientation.DroppedDown;
			Color color = selected ? SystemColors.HighlightText : SystemColors.WindowText;
			bool enabled = PaperOrientation.Enabled;
			if (enabled)
			{
				e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
			}
			if (e.Index > -1)
			{
				if (enabled)
				{
					e.Graphics.DrawImage((Image)OrientationImages.Images[e.Index], new Rectangle(e.Bounds.Left, e.Bounds.Top, 16, 16));
				}
				else
				{
					ControlPaint.DrawImageDisabled(e.Graphics, OrientationImages.Images[e.Index], e.Bounds.Left, e.Bounds.Top, Color.Transparent);
				}
				Color textColor = enabled ? (selected ? SystemColors.HighlightText : SystemColors.WindowText) : SystemColors.GrayText;
				TextRenderer.DrawText((IDeviceContext)e.Graphics, PaperOrientation.Items[e.Index].ToString(), e.Font, new Point(checked(e.Bounds.Left + 18), e.Bounds.Top), textColor);
			}
		}

		/// <summary>
		/// components owns the ImageList and the ToolTip.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout and wiring. The text boxes share the Value_* handlers, the toggles and combo
		/// boxes share Button_Click, and AreaSelect, PrinterProperties and the margin buttons have
		/// their own handlers. ScaleFit and AreaWindow start checked, and ScaleFactor starts
		/// disabled to match fit mode.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Panel PreviewPanel;
			System.Windows.Forms.GroupBox AreaGroup;
			System.Windows.Forms.GroupBox PrinterGroup;
			System.Windows.Forms.GroupBox SettingsGroup;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintDialog));
			this.Preview = new System.Windows.Forms.PictureBox();
			this.AreaPanel = new System.Windows.Forms.TableLayoutPanel();
			this.AreaBorder = new ToolButton();
			this.ScaleFit = new ToolButton();
			this.AreaLabel = new System.Windows.Forms.Label();
			this.ScaleFactor = new System.Windows.Forms.TextBox();
			this.AreaSelect = new ToolButton();
			this.AreaWindow = new ToolButton();
			this.ScaleLabel = new System.Windows.Forms.Label();
			this.ScaleLabel1 = new System.Windows.Forms.Label();
			this.AreaAll = new ToolButton();
			this.PrinterPanel = new System.Windows.Forms.TableLayoutPanel();
			this.Copies = new System.Windows.Forms.TextBox();
			this.CopiesLabel = new System.Windows.Forms.Label();
			this.PaperOrientation = new System.Windows.Forms.ComboBox();
			this.PrinterLabel = new System.Windows.Forms.Label();
			this.PaperSize = new mm.TextComboBox();
			this.PrinterProperties = new ToolButton();
			this.PaperLabel = new System.Windows.Forms.Label();
			this.PrinterList = new mm.TextComboBox();
			this.SettingsPanel = new System.Windows.Forms.TableLayoutPanel();
			this.SettingsImage = new ToolButton();
			this.MarginLabel = new System.Windows.Forms.Label();
			this.SettingsBW = new ToolButton();
			this.SettingsLabel = new System.Windows.Forms.Label();
			this.MarginDefault = new ToolButton();
			this.MarginUpLabel = new System.Windows.Forms.Label();
			this.MarginCenter = new ToolButton();
			this.MarginRight = new System.Windows.Forms.TextBox();
			this.MarginUp = new System.Windows.Forms.TextBox();
			this.MarginDownLabel = new System.Windows.Forms.Label();
			this.MarginDn = new System.Windows.Forms.TextBox();
			this.MarginLeftLabel = new System.Windows.Forms.Label();
			this.MarginRightLabel = new System.Windows.Forms.Label();
			this.MarginLeft = new System.Windows.Forms.TextBox();
			this.CloseButton = new System.Windows.Forms.Button();
			this.PrintButton = new System.Windows.Forms.Button();
			this.OrientationImages = new System.Windows.Forms.ImageList(this.components);
			this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
			PreviewPanel = new System.Windows.Forms.Panel();
			AreaGroup = new System.Windows.Forms.GroupBox();
			PrinterGroup = new System.Windows.Forms.GroupBox();
			SettingsGroup = new System.Windows.Forms.GroupBox();
			PreviewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Preview)).BeginInit();
			AreaGroup.SuspendLayout();
			this.AreaPanel.SuspendLayout();
			PrinterGroup.SuspendLayout();
			this.PrinterPanel.SuspendLayout();
			SettingsGroup.SuspendLayout();
			this.SettingsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// PreviewPanel
			// 
			PreviewPanel.BackColor = System.Drawing.Color.LightGray;
			PreviewPanel.Controls.Add(this.Preview);
			PreviewPanel.Location = new System.Drawing.Point(16, 16);
			PreviewPanel.Name = "PreviewPanel";
			PreviewPanel.Size = new System.Drawing.Size(348, 386);
			PreviewPanel.TabIndex = 5;
			// 
			// Preview
			// 
			this.Preview.BackColor = System.Drawing.Color.LightGray;
			this.Preview.Location = new System.Drawing.Point(4, 4);
			this.Preview.Name = "Preview";
			this.Preview.Size = new System.Drawing.Size(340, 378);
			this.Preview.TabIndex = 4;
			this.Preview.TabStop = false;
			// 
			// AreaGroup
			// 
			AreaGroup.Controls.Add(this.AreaPanel);
			AreaGroup.ForeColor = System.Drawing.SystemColors.GrayText;
			AreaGroup.Location = new System.Drawing.Point(380, 260);
			AreaGroup.Margin = new System.Windows.Forms.Padding(0);
			AreaGroup.Name = "AreaGroup";
			AreaGroup.Padding = new System.Windows.Forms.Padding(0);
			AreaGroup.Size = new System.Drawing.Size(269, 104);
			AreaGroup.TabIndex = 4;
			AreaGroup.TabStop = false;
			AreaGroup.Text = "Alue";
			// 
			// AreaPanel
			// 
			this.AreaPanel.ColumnCount = 10;
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.AreaPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
			this.AreaPanel.Controls.Add(this.AreaBorder, 2, 2);
			this.AreaPanel.Controls.Add(this.ScaleFit, 5, 4);
			this.AreaPanel.Controls.Add(this.AreaLabel, 0, 0);
			this.AreaPanel.Controls.Add(this.ScaleFactor, 2, 4);
			this.AreaPanel.Controls.Add(this.AreaSelect, 8, 0);
			this.AreaPanel.Controls.Add(this.AreaWindow, 5, 0);
			this.AreaPanel.Controls.Add(this.ScaleLabel, 0, 4);
			this.AreaPanel.Controls.Add(this.ScaleLabel1, 1, 4);
			this.AreaPanel.Controls.Add(this.AreaAll, 2, 0);
			this.AreaPanel.Location = new System.Drawing.Point(6, 17);
			this.AreaPanel.Name = "AreaPanel";
			this.AreaPanel.RowCount = 6;
			this.AreaPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.AreaPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.AreaPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.AreaPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.AreaPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.AreaPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.AreaPanel.Size = new System.Drawing.Size(259, 84);
			this.AreaPanel.TabIndex = 7;
			// 
			// AreaBorder
			// 
			this.AreaBorder.Appearance = System.Windows.Forms.Appearance.Button;
			this.AreaBorder.AutoCheck = false;
			this.AreaPanel.SetColumnSpan(this.AreaBorder, 5);
			this.AreaBorder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AreaBorder.FlatAppearance.BorderSize = 0;
			this.AreaBorder.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaBorder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaBorder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.AreaBorder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AreaBorder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AreaBorder.Image = ((System.Drawing.Image)(resources.GetObject("AreaBorder.Image")));
			this.AreaBorder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AreaBorder.Location = new System.Drawing.Point(73, 27);
			this.AreaBorder.Margin = new System.Windows.Forms.Padding(0);
			this.AreaBorder.Name = "AreaBorder";
			this.AreaBorder.Size = new System.Drawing.Size(157, 23);
			this.AreaBorder.TabIndex = 15;
			this.AreaBorder.TabStop = false;
			this.AreaBorder.Text = "      Merkitse rajat kuvaan";
			this.AreaBorder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.AreaBorder.Click += new System.EventHandler(this.Button_Click);
			// 
			// ScaleFit
			// 
			this.ScaleFit.Appearance = System.Windows.Forms.Appearance.Button;
			this.ScaleFit.AutoCheck = false;
			this.ScaleFit.Checked = true;
			this.ScaleFit.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AreaPanel.SetColumnSpan(this.ScaleFit, 4);
			this.ScaleFit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScaleFit.FlatAppearance.BorderSize = 0;
			this.ScaleFit.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.ScaleFit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.ScaleFit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.ScaleFit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ScaleFit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ScaleFit.Image = ((System.Drawing.Image)(resources.GetObject("ScaleFit.Image")));
			this.ScaleFit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ScaleFit.Location = new System.Drawing.Point(154, 54);
			this.ScaleFit.Margin = new System.Windows.Forms.Padding(0);
			this.ScaleFit.Name = "ScaleFit";
			this.ScaleFit.Size = new System.Drawing.Size(100, 23);
			this.ScaleFit.TabIndex = 22;
			this.ScaleFit.TabStop = false;
			this.ScaleFit.Text = "      Sovita";
			this.ScaleFit.Click += new System.EventHandler(this.Button_Click);
			// 
			// AreaLabel
			// 
			this.AreaLabel.AutoSize = true;
			this.AreaPanel.SetColumnSpan(this.AreaLabel, 2);
			this.AreaLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AreaLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.AreaLabel.Location = new System.Drawing.Point(0, 0);
			this.AreaLabel.Margin = new System.Windows.Forms.Padding(0);
			this.AreaLabel.Name = "AreaLabel";
			this.AreaLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.AreaLabel.Size = new System.Drawing.Size(73, 23);
			this.AreaLabel.TabIndex = 14;
			this.AreaLabel.Text = "Rajaus";
			this.AreaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ScaleFactor
			// 
			this.AreaPanel.SetColumnSpan(this.ScaleFactor, 2);
			this.ScaleFactor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScaleFactor.Enabled = false;
			this.ScaleFactor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.ScaleFactor.Location = new System.Drawing.Point(73, 54);
			this.ScaleFactor.Margin = new System.Windows.Forms.Padding(0);
			this.ScaleFactor.Name = "ScaleFactor";
			this.ScaleFactor.Size = new System.Drawing.Size(77, 23);
			this.ScaleFactor.TabIndex = 21;
			this.ScaleFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ScaleFactor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
			this.ScaleFactor.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
			this.ScaleFactor.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
			// 
			// AreaSelect
			// 
			this.AreaSelect.Appearance = System.Windows.Forms.Appearance.Button;
			this.AreaSelect.AutoCheck = false;
			this.AreaSelect.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AreaSelect.FlatAppearance.BorderSize = 0;
			this.AreaSelect.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaSelect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaSelect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.AreaSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AreaSelect.Image = ((System.Drawing.Image)(resources.GetObject("AreaSelect.Image")));
			this.AreaSelect.Location = new System.Drawing.Point(231, 0);
			this.AreaSelect.Margin = new System.Windows.Forms.Padding(0);
			this.AreaSelect.Name = "AreaSelect";
			this.AreaSelect.Size = new System.Drawing.Size(23, 23);
			this.AreaSelect.TabIndex = 20;
			this.AreaSelect.TabStop = false;
			this.Tooltip.SetToolTip(this.AreaSelect, "Osoita alue");
			this.AreaSelect.Click += new System.EventHandler(this.AreaSelect_Click);
			// 
			// AreaWindow
			// 
			this.AreaWindow.Appearance = System.Windows.Forms.Appearance.Button;
			this.AreaWindow.AutoCheck = false;
			this.AreaWindow.Checked = true;
			this.AreaWindow.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AreaPanel.SetColumnSpan(this.AreaWindow, 2);
			this.AreaWindow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AreaWindow.FlatAppearance.BorderSize = 0;
			this.AreaWindow.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.AreaWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AreaWindow.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AreaWindow.Image = ((System.Drawing.Image)(resources.GetObject("AreaWindow.Image")));
			this.AreaWindow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AreaWindow.Location = new System.Drawing.Point(154, 0);
			this.AreaWindow.Margin = new System.Windows.Forms.Padding(0);
			this.AreaWindow.Name = "AreaWindow";
			this.AreaWindow.Size = new System.Drawing.Size(76, 23);
			this.AreaWindow.TabIndex = 19;
			this.AreaWindow.TabStop = false;
			this.AreaWindow.Text = "      Alue";
			this.AreaWindow.Click += new System.EventHandler(this.Button_Click);
			// 
			// ScaleLabel
			// 
			this.ScaleLabel.AutoSize = true;
			this.ScaleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScaleLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ScaleLabel.Location = new System.Drawing.Point(0, 54);
			this.ScaleLabel.Margin = new System.Windows.Forms.Padding(0);
			this.ScaleLabel.Name = "ScaleLabel";
			this.ScaleLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.ScaleLabel.Size = new System.Drawing.Size(50, 23);
			this.ScaleLabel.TabIndex = 15;
			this.ScaleLabel.Text = "Skaala";
			this.ScaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ScaleLabel1
			// 
			this.ScaleLabel1.AutoSize = true;
			this.ScaleLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScaleLabel1.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ScaleLabel1.Location = new System.Drawing.Point(50, 54);
			this.ScaleLabel1.Margin = new System.Windows.Forms.Padding(0);
			this.ScaleLabel1.Name = "ScaleLabel1";
			this.ScaleLabel1.Size = new System.Drawing.Size(23, 23);
			this.ScaleLabel1.TabIndex = 16;
			this.ScaleLabel1.Text = "1 :";
			this.ScaleLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// AreaAll
			// 
			this.AreaAll.Appearance = System.Windows.Forms.Appearance.Button;
			this.AreaAll.AutoCheck = false;
			this.AreaPanel.SetColumnSpan(this.AreaAll, 2);
			this.AreaAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AreaAll.FlatAppearance.BorderSize = 0;
			this.AreaAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.AreaAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.AreaAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AreaAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AreaAll.Image = ((System.Drawing.Image)(resources.GetObject("AreaAll.Image")));
			this.AreaAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AreaAll.Location = new System.Drawing.Point(73, 0);
			this.AreaAll.Margin = new System.Windows.Forms.Padding(0);
			this.AreaAll.Name = "AreaAll";
			this.AreaAll.Size = new System.Drawing.Size(77, 23);
			this.AreaAll.TabIndex = 18;
			this.AreaAll.TabStop = false;
			this.AreaAll.Text = "      Kaikki";
			this.AreaAll.Click += new System.EventHandler(this.Button_Click);
			// 
			// PrinterGroup
			// 
			PrinterGroup.Controls.Add(this.PrinterPanel);
			PrinterGroup.ForeColor = System.Drawing.SystemColors.GrayText;
			PrinterGroup.Location = new System.Drawing.Point(380, 13);
			PrinterGroup.Margin = new System.Windows.Forms.Padding(0);
			PrinterGroup.Name = "PrinterGroup";
			PrinterGroup.Padding = new System.Windows.Forms.Padding(0);
			PrinterGroup.Size = new System.Drawing.Size(269, 107);
			PrinterGroup.TabIndex = 2;
			PrinterGroup.TabStop = false;
			PrinterGroup.Text = "Tulostin";
			// 
			// PrinterPanel
			// 
			this.PrinterPanel.ColumnCount = 10;
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 54F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 19F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.PrinterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.PrinterPanel.Controls.Add(this.Copies, 1, 4);
			this.PrinterPanel.Controls.Add(this.CopiesLabel, 0, 4);
			this.PrinterPanel.Controls.Add(this.PaperOrientation, 5, 2);
			this.PrinterPanel.Controls.Add(this.PrinterLabel, 0, 0);
			this.PrinterPanel.Controls.Add(this.PaperSize, 1, 2);
			this.PrinterPanel.Controls.Add(this.PrinterProperties, 8, 0);
			this.PrinterPanel.Controls.Add(this.PaperLabel, 0, 2);
			this.PrinterPanel.Controls.Add(this.PrinterList, 1, 0);
			this.PrinterPanel.Location = new System.Drawing.Point(6, 20);
			this.PrinterPanel.Name = "PrinterPanel";
			this.PrinterPanel.RowCount = 6;
			this.PrinterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.PrinterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.PrinterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.PrinterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.PrinterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.PrinterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.PrinterPanel.Size = new System.Drawing.Size(259, 84);
			this.PrinterPanel.TabIndex = 6;
			// 
			// Copies
			// 
			this.PrinterPanel.SetColumnSpan(this.Copies, 2);
			this.Copies.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Copies.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Copies.Location = new System.Drawing.Point(54, 54);
			this.Copies.Margin = new System.Windows.Forms.Padding(0);
			this.Copies.Name = "Copies";
			this.Copies.Size = new System.Drawing.Size(46, 23);
			this.Copies.TabIndex = 10;
			this.Copies.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Copies.WordWrap = false;
			this.Copies.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
			this.Copies.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
			this.Copies.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
			// 
			// CopiesLabel
			// 
			this.CopiesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CopiesLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.CopiesLabel.Location = new System.Drawing.Point(0, 54);
			this.CopiesLabel.Margin = new System.Windows.Forms.Padding(0);
			this.CopiesLabel.Name = "CopiesLabel";
			this.CopiesLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.CopiesLabel.Size = new System.Drawing.Size(54, 23);
			this.CopiesLabel.TabIndex = 7;
			this.CopiesLabel.Text = "Kopioita";
			this.CopiesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PaperOrientation
			// 
			this.PrinterPanel.SetColumnSpan(this.PaperOrientation, 4);
			this.PaperOrientation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PaperOrientation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.PaperOrientation.DropDownHeight = 220;
			this.PaperOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PaperOrientation.IntegralHeight = false;
			this.PaperOrientation.Items.AddRange(new object[] {
            "Vaaka",
            "Pysty"});
			this.PaperOrientation.Location = new System.Drawing.Point(154, 27);
			this.PaperOrientation.Margin = new System.Windows.Forms.Padding(0);
			this.PaperOrientation.MaxDropDownItems = 2;
			this.PaperOrientation.Name = "PaperOrientation";
			this.PaperOrientation.Size = new System.Drawing.Size(100, 24);
			this.PaperOrientation.TabIndex = 6;
			this.PaperOrientation.TabStop = false;
			this.PaperOrientation.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.PaperOrientation_DrawItem);
			this.PaperOrientation.SelectedIndexChanged += new System.EventHandler(this.Button_Click);
			// 
			// PrinterLabel
			// 
			this.PrinterLabel.AutoSize = true;
			this.PrinterLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PrinterLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.PrinterLabel.Location = new System.Drawing.Point(0, 0);
			this.PrinterLabel.Margin = new System.Windows.Forms.Padding(0);
			this.PrinterLabel.Name = "PrinterLabel";
			this.PrinterLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.PrinterLabel.Size = new System.Drawing.Size(54, 23);
			this.PrinterLabel.TabIndex = 7;
			this.PrinterLabel.Text = "Tulostin";
			this.PrinterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PaperSize
			// 
			this.PrinterPanel.SetColumnSpan(this.PaperSize, 3);
			this.PaperSize.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PaperSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.PaperSize.DropDownHeight = 220;
			this.PaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PaperSize.IntegralHeight = false;
			this.PaperSize.Location = new System.Drawing.Point(54, 27);
			this.PaperSize.Margin = new System.Windows.Forms.Padding(0);
			this.PaperSize.MaxDropDownItems = 10;
			this.PaperSize.Name = "PaperSize";
			this.PaperSize.Size = new System.Drawing.Size(96, 24);
			this.PaperSize.TabIndex = 5;
			this.PaperSize.TabStop = false;
			this.PaperSize.SelectedIndexChanged += new System.EventHandler(this.Button_Click);
			// 
			// PrinterProperties
			// 
			this.PrinterProperties.Appearance = System.Windows.Forms.Appearance.Button;
			this.PrinterProperties.AutoCheck = false;
			this.PrinterProperties.FlatAppearance.BorderSize = 0;
			this.PrinterProperties.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.PrinterProperties.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.PrinterProperties.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.PrinterProperties.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.PrinterProperties.Image = ((System.Drawing.Image)(resources.GetObject("PrinterProperties.Image")));
			this.PrinterProperties.Location = new System.Drawing.Point(231, 0);
			this.PrinterProperties.Margin = new System.Windows.Forms.Padding(0);
			this.PrinterProperties.Name = "PrinterProperties";
			this.PrinterProperties.Size = new System.Drawing.Size(23, 23);
			this.PrinterProperties.TabIndex = 8;
			this.PrinterProperties.TabStop = false;
			this.Tooltip.SetToolTip(this.PrinterProperties, "Tulostinasetukset");
			this.PrinterProperties.Click += new System.EventHandler(this.PrinterProperties_Click);
			// 
			// PaperLabel
			// 
			this.PaperLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PaperLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.PaperLabel.Location = new System.Drawing.Point(0, 27);
			this.PaperLabel.Margin = new System.Windows.Forms.Padding(0);
			this.PaperLabel.Name = "PaperLabel";
			this.PaperLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.PaperLabel.Size = new System.Drawing.Size(54, 23);
			this.PaperLabel.TabIndex = 6;
			this.PaperLabel.Text = "Paperi";
			this.PaperLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PrinterList
			// 
			this.PrinterPanel.SetColumnSpan(this.PrinterList, 6);
			this.PrinterList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PrinterList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.PrinterList.DropDownHeight = 220;
			this.PrinterList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PrinterList.IntegralHeight = false;
			this.PrinterList.Location = new System.Drawing.Point(54, 0);
			this.PrinterList.Margin = new System.Windows.Forms.Padding(0);
			this.PrinterList.MaxDropDownItems = 10;
			this.PrinterList.Name = "PrinterList";
			this.PrinterList.Size = new System.Drawing.Size(176, 24);
			this.PrinterList.TabIndex = 4;
			this.PrinterList.TabStop = false;
			this.PrinterList.DropDown += new System.EventHandler(this.PrinterList_DropDown);
			this.PrinterList.SelectedIndexChanged += new System.EventHandler(this.Button_Click);
			// 
			// SettingsGroup
			// 
			SettingsGroup.Controls.Add(this.SettingsPanel);
			SettingsGroup.ForeColor = System.Drawing.SystemColors.GrayText;
			SettingsGroup.Location = new System.Drawing.Point(380, 127);
			SettingsGroup.Margin = new System.Windows.Forms.Padding(0);
			SettingsGroup.Name = "SettingsGroup";
			SettingsGroup.Padding = new System.Windows.Forms.Padding(0);
			SettingsGroup.Size = new System.Drawing.Size(269, 126);
			SettingsGroup.TabIndex = 3;
			SettingsGroup.TabStop = false;
			SettingsGroup.Text = "Asetukset";
			// 
			// SettingsPanel
			// 
			this.SettingsPanel.ColumnCount = 10;
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.SettingsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
			this.SettingsPanel.Controls.Add(this.SettingsImage, 5, 6);
			this.SettingsPanel.Controls.Add(this.MarginLabel, 0, 0);
			this.SettingsPanel.Controls.Add(this.SettingsBW, 1, 6);
			this.SettingsPanel.Controls.Add(this.SettingsLabel, 0, 6);
			this.SettingsPanel.Controls.Add(this.MarginDefault, 5, 4);
			this.SettingsPanel.Controls.Add(this.MarginUpLabel, 1, 0);
			this.SettingsPanel.Controls.Add(this.MarginCenter, 1, 4);
			this.SettingsPanel.Controls.Add(this.MarginRight, 6, 2);
			this.SettingsPanel.Controls.Add(this.MarginUp, 3, 0);
			this.SettingsPanel.Controls.Add(this.MarginDownLabel, 5, 0);
			this.SettingsPanel.Controls.Add(this.MarginDn, 6, 0);
			this.SettingsPanel.Controls.Add(this.MarginLeftLabel, 1, 2);
			this.SettingsPanel.Controls.Add(this.MarginRightLabel, 5, 2);
			this.SettingsPanel.Controls.Add(this.MarginLeft, 3, 2);
			this.SettingsPanel.Location = new System.Drawing.Point(6, 16);
			this.SettingsPanel.Name = "SettingsPanel";
			this.SettingsPanel.RowCount = 8;
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.SettingsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.SettingsPanel.Size = new System.Drawing.Size(259, 107);
			this.SettingsPanel.TabIndex = 8;
			// 
			// SettingsImage
			// 
			this.SettingsImage.Appearance = System.Windows.Forms.Appearance.Button;
			this.SettingsImage.AutoCheck = false;
			this.SettingsPanel.SetColumnSpan(this.SettingsImage, 4);
			this.SettingsImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SettingsImage.FlatAppearance.BorderSize = 0;
			this.SettingsImage.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.SettingsImage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.SettingsImage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.SettingsImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SettingsImage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SettingsImage.Location = new System.Drawing.Point(154, 79);
			this.SettingsImage.Margin = new System.Windows.Forms.Padding(0);
			this.SettingsImage.Name = "SettingsImage";
			this.SettingsImage.Size = new System.Drawing.Size(100, 23);
			this.SettingsImage.TabIndex = 17;
			this.SettingsImage.TabStop = false;
			this.SettingsImage.Text = "Kuvatulostus";
			this.SettingsImage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.SettingsImage.Click += new System.EventHandler(this.Button_Click);
			// 
			// MarginLabel
			// 
			this.MarginLabel.AutoSize = true;
			this.MarginLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MarginLabel.Location = new System.Drawing.Point(0, 0);
			this.MarginLabel.Margin = new System.Windows.Forms.Padding(0);
			this.MarginLabel.Name = "MarginLabel";
			this.MarginLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.MarginLabel.Size = new System.Drawing.Size(50, 23);
			this.MarginLabel.TabIndex = 8;
			this.MarginLabel.Text = "Reunus";
			this.MarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SettingsBW
			// 
			this.SettingsBW.Appearance = System.Windows.Forms.Appearance.Button;
			this.SettingsBW.AutoCheck = false;
			this.SettingsBW.Checked = true;
			this.SettingsBW.CheckState = System.Windows.Forms.CheckState.Checked;
			this.SettingsPanel.SetColumnSpan(this.SettingsBW, 3);
			this.SettingsBW.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SettingsBW.FlatAppearance.BorderSize = 0;
			this.SettingsBW.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.SettingsBW.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.SettingsBW.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.SettingsBW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.SettingsBW.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SettingsBW.Image = ((System.Drawing.Image)(resources.GetObject("SettingsBW.Image")));
			this.SettingsBW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SettingsBW.Location = new System.Drawing.Point(50, 79);
			this.SettingsBW.Margin = new System.Windows.Forms.Padding(0);
			this.SettingsBW.Name = "SettingsBW";
			this.SettingsBW.Size = new System.Drawing.Size(100, 23);
			this.SettingsBW.TabIndex = 16;
			this.SettingsBW.TabStop = false;
			this.SettingsBW.Text = "      Mustavalko";
			this.SettingsBW.Click += new System.EventHandler(this.Button_Click);
			// 
			// SettingsLabel
			// 
			this.SettingsLabel.AutoSize = true;
			this.SettingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SettingsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.SettingsLabel.Location = new System.Drawing.Point(0, 79);
			this.SettingsLabel.Margin = new System.Windows.Forms.Padding(0);
			this.SettingsLabel.Name = "SettingsLabel";
			this.SettingsLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.SettingsLabel.Size = new System.Drawing.Size(50, 23);
			this.SettingsLabel.TabIndex = 13;
			this.SettingsLabel.Text = "Säädöt";
			this.SettingsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MarginDefault
			// 
			this.MarginDefault.Appearance = System.Windows.Forms.Appearance.Button;
			this.MarginDefault.AutoCheck = false;
			this.SettingsPanel.SetColumnSpan(this.MarginDefault, 4);
			this.MarginDefault.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginDefault.FlatAppearance.BorderSize = 0;
			this.MarginDefault.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.MarginDefault.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.MarginDefault.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.MarginDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MarginDefault.ForeColor = System.Drawing.SystemColors.ControlText;
			this.MarginDefault.Location = new System.Drawing.Point(154, 52);
			this.MarginDefault.Margin = new System.Windows.Forms.Padding(0);
			this.MarginDefault.Name = "MarginDefault";
			this.MarginDefault.Size = new System.Drawing.Size(100, 23);
			this.MarginDefault.TabIndex = 15;
			this.MarginDefault.TabStop = false;
			this.MarginDefault.Text = "Oletusreunus";
			this.MarginDefault.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MarginDefault.Click += new System.EventHandler(this.Margin_Click);
			// 
			// MarginUpLabel
			// 
			this.MarginUpLabel.AutoSize = true;
			this.SettingsPanel.SetColumnSpan(this.MarginUpLabel, 2);
			this.MarginUpLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginUpLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MarginUpLabel.Location = new System.Drawing.Point(50, 0);
			this.MarginUpLabel.Margin = new System.Windows.Forms.Padding(0);
			this.MarginUpLabel.Name = "MarginUpLabel";
			this.MarginUpLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.MarginUpLabel.Size = new System.Drawing.Size(50, 23);
			this.MarginUpLabel.TabIndex = 9;
			this.MarginUpLabel.Text = "Ylä";
			this.MarginUpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MarginCenter
			// 
			this.MarginCenter.Appearance = System.Windows.Forms.Appearance.Button;
			this.MarginCenter.AutoCheck = false;
			this.SettingsPanel.SetColumnSpan(this.MarginCenter, 3);
			this.MarginCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginCenter.FlatAppearance.BorderSize = 0;
			this.MarginCenter.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.MarginCenter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(205)))), ((int)(((byte)(225)))));
			this.MarginCenter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(220)))), ((int)(((byte)(240)))));
			this.MarginCenter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MarginCenter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.MarginCenter.Location = new System.Drawing.Point(50, 52);
			this.MarginCenter.Margin = new System.Windows.Forms.Padding(0);
			this.MarginCenter.Name = "MarginCenter";
			this.MarginCenter.Size = new System.Drawing.Size(100, 23);
			this.MarginCenter.TabIndex = 14;
			this.MarginCenter.TabStop = false;
			this.MarginCenter.Text = "Keskitä sivuun";
			this.MarginCenter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MarginCenter.Click += new System.EventHandler(this.Margin_Click);
			// 
			// MarginRight
			// 
			this.SettingsPanel.SetColumnSpan(this.MarginRight, 3);
			this.MarginRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginRight.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MarginRight.Location = new System.Drawing.Point(204, 25);
			this.MarginRight.Margin = new System.Windows.Forms.Padding(0);
			this.MarginRight.Name = "MarginRight";
			this.MarginRight.Size = new System.Drawing.Size(50, 23);
			this.MarginRight.TabIndex = 12;
			this.MarginRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.MarginRight.WordWrap = false;
			this.MarginRight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
			this.MarginRight.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
			this.MarginRight.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
			// 
			// MarginUp
			// 
			this.MarginUp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginUp.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MarginUp.Location = new System.Drawing.Point(100, 0);
			this.MarginUp.Margin = new System.Windows.Forms.Padding(0);
			this.MarginUp.Name = "MarginUp";
			this.MarginUp.Size = new System.Drawing.Size(50, 23);
			this.MarginUp.TabIndex = 9;
			this.MarginUp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.MarginUp.WordWrap = false;
			this.MarginUp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
			this.MarginUp.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
			this.MarginUp.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
			// 
			// MarginDownLabel
			// 
			this.MarginDownLabel.AutoSize = true;
			this.MarginDownLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginDownLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MarginDownLabel.Location = new System.Drawing.Point(154, 0);
			this.MarginDownLabel.Margin = new System.Windows.Forms.Padding(0);
			this.MarginDownLabel.Name = "MarginDownLabel";
			this.MarginDownLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.MarginDownLabel.Size = new System.Drawing.Size(50, 23);
			this.MarginDownLabel.TabIndex = 10;
			this.MarginDownLabel.Text = "Ala";
			this.MarginDownLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MarginDn
			// 
			this.SettingsPanel.SetColumnSpan(this.MarginDn, 3);
			this.MarginDn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginDn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MarginDn.Location = new System.Drawing.Point(204, 0);
			this.MarginDn.Margin = new System.Windows.Forms.Padding(0);
			this.MarginDn.Name = "MarginDn";
			this.MarginDn.Size = new System.Drawing.Size(50, 23);
			this.MarginDn.TabIndex = 10;
			this.MarginDn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.MarginDn.WordWrap = false;
			this.MarginDn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
			this.MarginDn.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
			this.MarginDn.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
			// 
			// MarginLeftLabel
			// 
			this.MarginLeftLabel.AutoSize = true;
			this.SettingsPanel.SetColumnSpan(this.MarginLeftLabel, 2);
			this.MarginLeftLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginLeftLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MarginLeftLabel.Location = new System.Drawing.Point(50, 25);
			this.MarginLeftLabel.Margin = new System.Windows.Forms.Padding(0);
			this.MarginLeftLabel.Name = "MarginLeftLabel";
			this.MarginLeftLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.MarginLeftLabel.Size = new System.Drawing.Size(50, 23);
			this.MarginLeftLabel.TabIndex = 11;
			this.MarginLeftLabel.Text = "Vasen";
			this.MarginLeftLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MarginRightLabel
			// 
			this.MarginRightLabel.AutoSize = true;
			this.MarginRightLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginRightLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.MarginRightLabel.Location = new System.Drawing.Point(154, 25);
			this.MarginRightLabel.Margin = new System.Windows.Forms.Padding(0);
			this.MarginRightLabel.Name = "MarginRightLabel";
			this.MarginRightLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
			this.MarginRightLabel.Size = new System.Drawing.Size(50, 23);
			this.MarginRightLabel.TabIndex = 12;
			this.MarginRightLabel.Text = "Oikea";
			this.MarginRightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MarginLeft
			// 
			this.MarginLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MarginLeft.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MarginLeft.Location = new System.Drawing.Point(100, 25);
			this.MarginLeft.Margin = new System.Windows.Forms.Padding(0);
			this.MarginLeft.Name = "MarginLeft";
			this.MarginLeft.Size = new System.Drawing.Size(50, 23);
			this.MarginLeft.TabIndex = 11;
			this.MarginLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.MarginLeft.WordWrap = false;
			this.MarginLeft.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Value_KeyDown);
			this.MarginLeft.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Value_PreviewKeyDown);
			this.MarginLeft.Validating += new System.ComponentModel.CancelEventHandler(this.Value_Validating);
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.CloseButton.Location = new System.Drawing.Point(572, 378);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(78, 25);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "&Peruuta";
			this.CloseButton.UseVisualStyleBackColor = true;
			// 
			// PrintButton
			// 
			this.PrintButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PrintButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PrintButton.Location = new System.Drawing.Point(488, 378);
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.Size = new System.Drawing.Size(78, 25);
			this.PrintButton.TabIndex = 0;
			this.PrintButton.Text = "Tulosta";
			this.PrintButton.UseVisualStyleBackColor = true;
			// 
			// OrientationImages
			// 
			this.OrientationImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OrientationImages.ImageStream")));
			this.OrientationImages.TransparentColor = System.Drawing.Color.Transparent;
			this.OrientationImages.Images.SetKeyName(0, "PrintLandscape.png");
			this.OrientationImages.Images.SetKeyName(1, "PrintPotrait.png");
			// 
			// PrintDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(665, 418);
			this.Controls.Add(PreviewPanel);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.PrintButton);
			this.Controls.Add(AreaGroup);
			this.Controls.Add(PrinterGroup);
			this.Controls.Add(SettingsGroup);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Tulosta";
			PreviewPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Preview)).EndInit();
			AreaGroup.ResumeLayout(false);
			this.AreaPanel.ResumeLayout(false);
			this.AreaPanel.PerformLayout();
			PrinterGroup.ResumeLayout(false);
			this.PrinterPanel.ResumeLayout(false);
			this.PrinterPanel.PerformLayout();
			SettingsGroup.ResumeLayout(false);
			this.SettingsPanel.ResumeLayout(false);
			this.SettingsPanel.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
