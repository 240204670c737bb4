/*
 * Shows a PDF one page at a time as an image, and lets the user page through it, switch between
 * fit-to-window and actual size, change paper size and orientation, save it, and print it to a
 * chosen printer and tray. A file path or byte array goes through LoadDocument or
 * LoadDocumentFromStream, which render page 1 and store the engine's PdfSource bytes and page
 * count in fields. Every later re-render, save and print then reads those bytes from pdfSource.
 * Printers and trays are loaded only once the form is shown. The path and byte-array constructors
 * turn off opening and saving, force fit-to-window, and close the form after a print that does not
 * fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelvaFen;

namespace Elvetia.NORVATEC.Framework
{
	public class WMain : Form
	{
		private string documentName = string.Empty;

		/// <summary>
		/// Bytes reported back by the render engine after each load or render. It stays null until
		/// a document loads, and the option handlers test it before re-rendering.
		/// </summary>
		private byte[] pdfSource;

		/// <summary>
		/// One-based page shown now; RenderPage sets it only when a render succeeds.
		/// </summary>
		private int currentPage;

		private int pageCount;

		/// <summary>
		/// Trays of the selected printer, in the same order as the names in printerBinComboBox;
		/// printing looks a tray up here by name.
		/// </summary>
		private List<PrinterBin> printerBins = new List<PrinterBin>();

		private bool fitToWindow;

		/// <summary>
		/// Dots per inch for actual-size rendering, also used to turn pixels into centimetres.
		/// </summary>
		private int renderResolution = 150;

		private PdfRenderImageFormat renderImageFormat = PdfRenderImageFormat.JPEG;

		private bool closeAfterPrint;

		private bool printFailed;

		/// <summary>
		/// Set only by an actual-size render in RenderPage, so DisplayDocument shows whatever
		/// values the last such render left, or 0 before any.
		/// </summary>
		private double pageHeightCm;

		private double pageWidthCm;

		private IContainer components;

		private StatusStrip statusStrip;

		private ToolStrip toolStrip;

		private PictureBox pictureBox;

		private ToolStripButton openButton;

		private ToolStripButton saveButton;

		private ToolStripButton printButton;

		private ToolStripSeparator separator2;

		private ToolStripComboBox paperSizeComboBox;

		private ToolStripComboBox orientationComboBox;

		private ToolStripComboBox printerComboBox;

		private ToolStripComboBox printerBinComboBox;

		private ToolStripButton previousButton;

		private ToolStripButton nextButton;

		private ToolStripSeparator separator1;

		private ToolStripStatusLabel documentLabel;

		private ToolStripStatusLabel pageLabel;

		private ToolStripButton fitToWindowButton;

		private ToolStripButton firstButton;

		private ToolStripButton lastButton;

		private ToolStripSeparator separator3;

		private ToolStripButton favoriteOneButton;

		private ToolStripButton favoriteTwoButton;

		public WMain()
		{
			InitializeForm();
		}

		private void InitializeForm()
		{
			InitializeComponent();
			SetupForm();
		}

		public WMain(string filePath)
		{
			InitializeForm();
			// A missing file closes the form as soon as the caller shows it, so it never appears.
			if (File.Exists(filePath))
			{
				OpenDocument(filePath);
				// These lines run after OpenDocument because DisplayDocument calls
				// EnableControls(true), which would turn save back on if the order were reversed.
				openButton.Enabled = false;
				saveButton.Enabled = false;
				fitToWindowButton.Enabled = false;
				fitToWindowButton.Checked = true;
				closeAfterPrint = true;
				// Calling the handler directly applies the checked state: it sets fitToWindow, the
				// title, and re-renders page 1 scaled to the picture box.
				FitToWindowClick(this, new EventArgs());
			}
			else
			{
				Load += (sender, e) => Close();
			}
		}

		public WMain(byte[] pdfStream)
		{
			InitializeForm();
			OpenStream(pdfStream);
			openButton.Enabled = false;
			saveButton.Enabled = false;
			fitToWindowButton.Enabled = false;
			fitToWindowButton.Checked = true;
			closeAfterPrint = true;
			FitToWindowClick(this, new EventArgs());
		}

		private void SetupForm()
		{
			// The form paints with double buffering, so page images are redrawn without flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// openButton and fitToWindowButton are left out, so the states the constructors give them
		/// stay in place.
		/// </summary>
		private void EnableControls(bool enabled)
		{
			printButton.Enabled = enabled;
			saveButton.Enabled = enabled;
			paperSizeComboBox.Enabled = enabled;
			orientationComboBox.Enabled = enabled;
			printerComboBox.Enabled = enabled;
			nextButton.Enabled = enabled;
			previousButton.Enabled = enabled;
			lastButton.Enabled = enabled;
			firstButton.Enabled = enabled;
			printerBinComboBox.Enabled = enabled;
			favoriteOneButton.Enabled = enabled;
			favoriteTwoButton.Enabled = enabled;
		}

		private void OpenButtonClick(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Open File";
			openFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
			openFileDialog.RestoreDirectory = true;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				OpenDocument(openFileDialog.FileName);
			}
		}

		private void OpenDocument(string path)
		{
			Image image = LoadDocument(path);
			DisplayDocument(image);
		}

		private void OpenStream(byte[] data)
		{
			Image image = LoadDocumentFromStream(data);
			DisplayDocument(image);
		}

		/// <summary>
		/// Runs with whatever image loading returned, including null, and enables the document
		/// controls in every case.
		/// </summary>
		private void DisplayDocument(Image image)
		{
			documentLabel.Text = documentName;
			EnableControls(true);
			try
			{
				pictureBox.Image = image;
				// Wider than tall counts as landscape; for example 21.0 x 29.7 is Portrait, and
				// equal sides also give Portrait.
				string text = ((pageWidthCm > pageHeightCm) ? "Landscape" : "Portrait");
				documentLabel.Text = documentLabel.Text + " [" + pageWidthCm + " cm x " + pageHeightCm + " cm (" + text + ")]";
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "NORVATEC Viewer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void DisplayMessage()
		{
			try
			{
				// Shows the position as current/total, for example "3/10".
				pageLabel.Text = currentPage + "/" + pageCount;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Called from the Shown handler. Setting SelectedIndex on the orientation and paper boxes
		/// fires their change handlers, which re-render the open page.
		/// </summary>
		private void LoadPrinters()
		{
			try
			{
				using (PdfPrintEngine pdfPrintEngine = new PdfPrintEngine())
				{
					printerComboBox.Items.Clear();
					foreach (string installedPrinter in pdfPrintEngine.InstalledPrinters)
					{
						printerComboBox.Items.Add(installedPrinter);
						// Runs for each printer so that, once the default printer's name has been
						// added, the drop-down list can select it.
						printerComboBox.Text = pdfPrintEngine.DefaultPrinterName;
					}
					printerBins = pdfPrintEngine.GetPrinterBins(pdfPrintEngine.DefaultPrinterName);
					printerBinComboBox.Items.Clear();
					printerBinComboBox.Text = string.Empty;
					foreach (PrinterBin item in printerBins)
					{
						printerBinComboBox.Items.Add(item.Name);
					}
					// If the default printer reports no trays this throws, the empty catch ends
					// the method, and orientation and paper size stay unselected.
					printerBinComboBox.SelectedIndex = 0;
					orientationComboBox.SelectedIndex = 0;
					paperSizeComboBox.SelectedIndex = 0;
				}
			}
			catch
			{
			}
		}

		private Image LoadDocument(string path)
		{
			Image result = null;
			try
			{
				using (PdfRenderEngine pdfRenderEngine = new PdfRenderEngine())
				{
					// Before LoadPrinters has made a selection, the box text is empty, so this
					// chooses A5 and portrait.
					PaperSize size = ((paperSizeComboBox.Text == "A4") ? PaperSize.A4 : PaperSize.A5);
					PageOrientation orientation = ((orientationComboBox.Text.ToLower() == "landscape") ? PageOrientation.Landscape : PageOrientation.Portrait);
					// Renders page 1 scaled to the picture box height. Any exception leaves the
					// fields unchanged and returns null.
					result = pdfRenderEngine.Render(path, string.Empty, pictureBox.Height, size, orientation, 1);
					pdfSource = pdfRenderEngine.PdfSource;
					pageCount = pdfRenderEngine.EndPage;
					currentPage = 1;
					DisplayMessage();
				}
			}
			catch
			{
			}
			return result;
		}

		private Image LoadDocumentFromStream(byte[] data)
		{
			Image result = null;
			try
			{
				using (PdfRenderEngine pdfRenderEngine = new PdfRenderEngine())
				{
					PaperSize size = ((paperSizeComboBox.Text == "A4") ? PaperSize.A4 : PaperSize.A5);
					PageOrientation orientation = ((orientationComboBox.Text.ToLower() == "landscape") ? PageOrientation.Landscape : PageOrientation.Portrait);
					result = pdfRenderEngine.Render(data, string.Empty, pictureBox.Height, size, orientation, 1);
					pdfSource = pdfRenderEngine.PdfSource;
					pageCount = pdfRenderEngine.EndPage;
					currentPage = 1;
					DisplayMessage();
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// With fit set, the page is rendered to the picture box height using the chosen paper size
		/// and orientation. Otherwise it is rendered at renderResolution as JPEG, and the page size
		/// in centimetres is worked out from the pixel size.
		/// </summary>
		private Image RenderPage(byte[] data, int page, bool fit)
		{
			Image result = null;
			try
			{
				using (PdfRenderEngine pdfRenderEngine = new PdfRenderEngine())
				{
					if (fit)
					{
						PaperSize size = ((paperSizeComboBox.Text == "A4") ? PaperSize.A4 : PaperSize.A5);
						PageOrientation orientation = ((orientationComboBox.Text.ToLower() == "landscape") ? PageOrientation.Landscape : PageOrientation.Portrait);
						result = pdfRenderEngine.Render(data, string.Empty, pictureBox.Height, size, orientation, page);
					}
					else
					{
						result = pdfRenderEngine.Render(data, string.Empty, renderResolution, renderImageFormat, page);
						// Pixels / dpi * 2.54 gives centimetres. For example 1754 px / 150 * 2.54
						// = 29.701, which rounds to 29.7, and 1240 px gives 21.0.
						pageHeightCm = Math.Round((double)result.Height / (double)renderResolution * 2.54, 1);
						pageWidthCm = Math.Round((double)result.Width / (double)renderResolution * 2.54, 1);
					}
					pdfSource = pdfRenderEngine.PdfSource;
					currentPage = page;
				}
			}
			catch
			{
			}
			return result;
		}

		private void SaveButtonClick(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "Save File";
			saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
			saveFileDialog.RestoreDirectory = true;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			try
			{
				using (PdfRenderEngine pdfRenderEngine = new PdfRenderEngine())
				{
					// Writes the stored pdfSource bytes, not the file that was opened.
					pdfRenderEngine.SaveToFile(pdfSource, string.Empty, saveFileDialog.FileName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "NORVATEC Viewer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void PrintButtonClick(object sender, EventArgs e)
		{
			PdfPrintDocument(printerComboBox.Text);
			// Only the path and byte-array constructors set closeAfterPrint. A failed print or a
			// missing tray keeps the form open so the user can try again.
			if (closeAfterPrint && !printFailed)
			{
				Close();
			}
		}

		private void PdfPrintDocument(string printerName)
		{
			PaperSize size = ((paperSizeComboBox.Text == "A4") ? PaperSize.A4 : PaperSize.A5);
			PageOrientation orientation = ((orientationComboBox.Text.ToLower() == "landscape") ? PageOrientation.Landscape : PageOrientation.Portrait);
			// Reset on every call so PrintButtonClick sees only the result of this print.
			printFailed = false;
			try
			{
				// The tray is matched by its displayed name against the bins of the current
				// printer. If no name matches, for example when the tray box text was typed or
				// left empty, nothing is printed and an error is shown.
				PrinterBin printerBin = printerBins.Find((PrinterBin x) => x.Name == printerBinComboBox.Text);
				if (printerBin == null)
				{
					printFailed = true;
					MessageBox.Show("No matching printer tray was found.", "NORVATEC Viewer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				using (PdfPrintEngine pdfPrintEngine = new PdfPrintEngine())
				{
					// Sends every page, from 1 to pageCount, together with the tray number and the
					// delivery option from GetFavorityDeliver.
					pdfPrintEngine.Print(printerName, string.Empty, pdfSource, string.Empty, size, orientation, printerBin.Number, 1, pageCount, GetFavorityDeliver(), false);
				}
			}
			catch (Exception ex)
			{
				printFailed = true;
				MessageBox.Show(ex.Message, "NORVATEC Viewer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Returns 1 or 2 for the checked delivery button, or 0 when neither is checked. Their
		/// CheckedChanged handlers keep at most one checked.
		/// </summary>
		private int GetFavorityDeliver()
		{
			if (favoriteOneButton.Checked)
			{
				return 1;
			}
			if (favoriteTwoButton.Checked)
			{
				return 2;
			}
			return 0;
		}

		private void PaperSizeChanged(object sender, EventArgs e)
		{
			if (pdfSource != null)
			{
				pictureBox.Image = RenderPage(pdfSource, currentPage, fitToWindow);
			}
		}

		/// <summary>
		/// Reloads the trays for the newly selected printer. If it has none, SelectedIndex = 0
		/// throws and is swallowed, and printing then reports that no tray matches.
		/// </summary>
		private void PrinterChanged(object sender, EventArgs e)
		{
			try
			{
				using (PdfPrintEngine pdfPrintEngine = new PdfPrintEngine())
				{
					printerBins = pdfPrintEngine.GetPrinterBins(printerComboBox.Text);
					printerBinComboBox.Items.Clear();
					foreach (PrinterBin item in printerBins)
					{
						printerBinComboBox.Items.Add(item.Name);
					}
					printerBinComboBox.SelectedIndex = 0;
				}
			}
			catch
			{
			}
		}

		private void PreviousButtonClick(object sender, EventArgs e)
		{
			GoTo(PagePosition.Prev);
		}

		private void NextButtonClick(object sender, EventArgs e)
		{
			GoTo(PagePosition.Next);
		}

		private void FormShown(object sender, EventArgs e)
		{
			LoadPrinters();
		}

		/// <summary>
		/// CheckOnClick flips Checked before Click is raised, so Checked already holds the new
		/// state here.
		/// </summary>
		private void FitToWindowClick(object sender, EventArgs e)
		{
			fitToWindow = fitToWindowButton.Checked;
			base.Text = (fitToWindow ? "NORVATEC Viewer [Fit to Window]" : "NORVATEC Viewer [Actual Size]");
			if (pdfSource != null)
			{
				pictureBox.Image = RenderPage(pdfSource, currentPage, fitToWindow);
			}
		}

		private void OrientationChanged(object sender, EventArgs e)
		{
			if (pdfSource != null)
			{
				pictureBox.Image = RenderPage(pdfSource, currentPage, fitToWindow);
			}
		}

		/// <summary>
		/// Both branches keep the window maximized; only the border and the two strips change.
		/// </summary>
		private void SetFullScreen(bool fullScreen)
		{
			if (fullScreen)
			{
				base.WindowState = FormWindowState.Maximized;
				base.FormBorderStyle = FormBorderStyle.None;
				toolStrip.Visible = false;
				statusStrip.Visible = false;
			}
			else
			{
				base.WindowState = FormWindowState.Maximized;
				base.FormBorderStyle = FormBorderStyle.Sizable;
				toolStrip.Visible = true;
				statusStrip.Visible = true;
			}
		}

		private void FormKeyDown(object sender, KeyEventArgs e)
		{
			// Checked before the switch because KeyData includes the modifier, so Control+L would
			// never match a single-key case.
			if (e.KeyData == (Keys.Control | Keys.L))
			{
				SetFullScreen(true);
				return;
			}
			switch (e.KeyData)
			{
			case Keys.Escape:
				SetFullScreen(false);
				break;
			case Keys.End:
				GoTo(PagePosition.Last);
				break;
			case Keys.Down:
			// Keys.Next and Keys.Prior are Page Down and Page Up.
			case Keys.Next:
			case Keys.Right:
				GoTo(PagePosition.Next);
				break;
			case Keys.Left:
			case Keys.Prior:
			case Keys.Up:
				GoTo(PagePosition.Prev);
				break;
			case Keys.Home:
				GoTo(PagePosition.First);
				break;
			}
		}

		private void FirstButtonClick(object sender, EventArgs e)
		{
			GoTo(PagePosition.First);
		}

		private void LastButtonClick(object sender, EventArgs e)
		{
			GoTo(PagePosition.Last);
		}

		/// <summary>
		/// Prev and Next stop at the first and last page without re-rendering. First and Last
		/// always re-render, even when that page is already shown.
		/// </summary>
		private void GoTo(PagePosition position)
		{
			switch (position)
			{
			case PagePosition.First:
				currentPage = 1;
				break;
			case PagePosition.Prev:
				if (currentPage == 1)
				{
					return;
				}
				currentPage--;
				break;
			case PagePosition.Next:
				if (currentPage == pageCount)
				{
					return;
				}
				currentPage++;
				break;
			case PagePosition.Last:
				currentPage = pageCount;
				break;
			}
			DisplayMessage();
			pictureBox.Image = RenderPage(pdfSource, currentPage, fitToWindow);
		}

		/// <summary>
		/// This and FavoriteTwoCheckedChanged clear the other button, so the delivery options act
		/// as a pair where at most one is checked.
		/// </summary>
		private void FavoriteOneCheckedChanged(object sender, EventArgs e)
		{
			if (favoriteOneButton.Checked)
			{
				favoriteTwoButton.Checked = false;
			}
		}

		private void FavoriteTwoCheckedChanged(object sender, EventArgs e)
		{
			if (favoriteTwoButton.Checked)
			{
				favoriteOneButton.Checked = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the event handlers. Open and the two delivery buttons are
		/// hidden, the printer list is a sorted drop-down list, and the document controls start
		/// disabled.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WMain));
			statusStrip = new StatusStrip();
			documentLabel = new ToolStripStatusLabel();
			pageLabel = new ToolStripStatusLabel();
			toolStrip = new ToolStrip();
			openButton = new ToolStripButton();
			firstButton = new ToolStripButton();
			previousButton = new ToolStripButton();
			nextButton = new ToolStripButton();
			lastButton = new ToolStripButton();
			separator1 = new ToolStripSeparator();
			saveButton = new ToolStripButton();
			separator2 = new ToolStripSeparator();
			fitToWindowButton = new ToolStripButton();
			printButton = new ToolStripButton();
			paperSizeComboBox = new ToolStripComboBox();
			orientationComboBox = new ToolStripComboBox();
			printerComboBox = new ToolStripComboBox();
			printerBinComboBox = new ToolStripComboBox();
			separator3 = new ToolStripSeparator();
			favoriteOneButton = new ToolStripButton();
			favoriteTwoButton = new ToolStripButton();
			pictureBox = new PictureBox();
			statusStrip.SuspendLayout();
			toolStrip.SuspendLayout();
			((ISupportInitialize)pictureBox).BeginInit();
			SuspendLayout();
			statusStrip.Items.AddRange(new ToolStripItem[] { documentLabel, pageLabel });
			statusStrip.Location = new Point(0, 708);
			statusStrip.Name = "statusStrip";
			statusStrip.Size = new Size(1008, 22);
			statusStrip.TabIndex = 0;
			documentLabel.Name = "documentLabel";
			documentLabel.Size = new Size(0, 17);
			documentLabel.TextAlign = ContentAlignment.MiddleLeft;
			pageLabel.Name = "pageLabel";
			pageLabel.Size = new Size(993, 17);
			pageLabel.Spring = true;
			pageLabel.TextAlign = ContentAlignment.MiddleRight;
			toolStrip.Items.AddRange(new ToolStripItem[] { openButton, firstButton, previousButton, nextButton, lastButton, separator1, saveButton, separator2, fitToWindowButton, printButton, paperSizeComboBox, orientationComboBox, printerComboBox, printerBinComboBox, separator3, favoriteOneButton, favoriteTwoButton });
			toolStrip.Location = new Point(0, 0);
			toolStrip.Name = "toolStrip";
			toolStrip.Size = new Size(1008, 25);
			toolStrip.TabIndex = 1;
			toolStrip.Text = "toolStrip";
			openButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			openButton.Image = (Image)resources.GetObject("openButton.Image");
			openButton.ImageTransparentColor = Color.Magenta;
			openButton.Name = "openButton";
			openButton.Size = new Size(23, 22);
			openButton.Text = "Open";
			openButton.ToolTipText = "Open";
			openButton.Visible = false;
			openButton.Click += OpenButtonClick;
			firstButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			firstButton.Enabled = false;
			firstButton.Image = (Image)resources.GetObject("firstButton.Image");
			firstButton.ImageTransparentColor = Color.Magenta;
			firstButton.Name = "firstButton";
			firstButton.Size = new Size(23, 22);
			firstButton.Text = "First page";
			firstButton.ToolTipText = "First page";
			firstButton.Click += FirstButtonClick;
			previousButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			previousButton.Enabled = false;
			previousButton.Image = (Image)resources.GetObject("previousButton.Image");
			previousButton.ImageTransparentColor = Color.Magenta;
			previousButton.Name = "previousButton";
			previousButton.Size = new Size(23, 22);
			previousButton.Text = "Previous page";
			previousButton.ToolTipText = "Previous page";
			previousButton.Click += PreviousButtonClick;
			nextButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			nextButton.Enabled = false;
			nextButton.Image = (Image)resources.GetObject("nextButton.Image");
			nextButton.ImageTransparentColor = Color.Magenta;
			nextButton.Name = "nextButton";
			nextButton.Size = new Size(23, 22);
			nextButton.Text = "Next page";
			nextButton.ToolTipText = "Next page";
			nextButton.Click += NextButtonClick;
			lastButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			lastButton.Enabled = false;
			lastButton.Image = (Image)resources.GetObject("lastButton.Image");
			lastButton.ImageTransparentColor = Color.Magenta;
			lastButton.Name = "lastButton";
			lastButton.Size = new Size(23, 22);
			lastButton.Text = "Last page";
			lastButton.ToolTipText = "Last page";
			lastButton.Click += LastButtonClick;
			separator1.Name = "separator1";
			separator1.Size = new Size(6, 25);
			saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			saveButton.Enabled = false;
			saveButton.Image = (Image)resources.GetObject("saveButton.Image");
			saveButton.ImageTransparentColor = Color.Magenta;
			saveButton.Name = "saveButton";
			saveButton.Size = new Size(23, 22);
			saveButton.Text = "Save";
			saveButton.ToolTipText = "Save";
			saveButton.Click += SaveButtonClick;
			separator2.Name = "separator2";
			separator2.Size = new Size(6, 25);
			fitToWindowButton.CheckOnClick = true;
			fitToWindowButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			fitToWindowButton.Image = (Image)resources.GetObject("fitToWindowButton.Image");
			fitToWindowButton.ImageTransparentColor = Color.Magenta;
			fitToWindowButton.Name = "fitToWindowButton";
			fitToWindowButton.Size = new Size(23, 22);
			fitToWindowButton.Text = "Fit to window";
			fitToWindowButton.ToolTipText = "Fit to window";
			fitToWindowButton.Click += FitToWindowClick;
			printButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			printButton.Enabled = false;
			printButton.Image = (Image)resources.GetObject("printButton.Image");
			printButton.ImageTransparentColor = Color.Magenta;
			printButton.Name = "printButton";
			printButton.Size = new Size(23, 22);
			printButton.Text = "Print";
			printButton.ToolTipText = "Print";
			printButton.Click += PrintButtonClick;
			paperSizeComboBox.Enabled = false;
			paperSizeComboBox.Items.AddRange(new object[] { "A4", "A5" });
			paperSizeComboBox.Name = "paperSizeComboBox";
			paperSizeComboBox.Size = new Size(75, 25);
			paperSizeComboBox.ToolTipText = "Paper size";
			paperSizeComboBox.SelectedIndexChanged += PaperSizeChanged;
			orientationComboBox.Enabled = false;
			orientationComboBox.Items.AddRange(new object[] { "Portrait", "Landscape" });
			orientationComboBox.Name = "orientationComboBox";
			orientationComboBox.Size = new Size(100, 25);
			orientationComboBox.ToolTipText = "Orientation";
			orientationComboBox.SelectedIndexChanged += OrientationChanged;
			printerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			printerComboBox.Enabled = false;
			printerComboBox.MaxDropDownItems = 20;
			printerComboBox.Name = "printerComboBox";
			printerComboBox.Size = new Size(200, 25);
			printerComboBox.Sorted = true;
			printerComboBox.ToolTipText = "Printer";
			printerComboBox.SelectedIndexChanged += PrinterChanged;
			printerBinComboBox.DropDownWidth = 200;
			printerBinComboBox.Enabled = false;
			printerBinComboBox.Name = "printerBinComboBox";
			printerBinComboBox.Size = new Size(200, 25);
			printerBinComboBox.ToolTipText = "Printer tray";
			separator3.Name = "separator3";
			separator3.Size = new Size(6, 25);
			favoriteOneButton.CheckOnClick = true;
			favoriteOneButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			favoriteOneButton.Image = (Image)resources.GetObject("favoriteOneButton.Image");
			favoriteOneButton.ImageTransparentColor = Color.Magenta;
			favoriteOneButton.Name = "favoriteOneButton";
			favoriteOneButton.Size = new Size(24, 22);
			favoriteOneButton.Text = "1";
			favoriteOneButton.ToolTipText = "Delivery option 1";
			favoriteOneButton.Visible = false;
			favoriteOneButton.CheckedChanged += FavoriteOneCheckedChanged;
			favoriteTwoButton.CheckOnClick = true;
			favoriteTwoButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			favoriteTwoButton.Image = (Image)resources.GetObject("favoriteTwoButton.Image");
			favoriteTwoButton.ImageTransparentColor = Color.Magenta;
			favoriteTwoButton.Name = "favoriteTwoButton";
			favoriteTwoButton.Size = new Size(44, 22);
			favoriteTwoButton.Text = "2";
			favoriteTwoButton.ToolTipText = "Delivery option 2";
			favoriteTwoButton.Visible = false;
			favoriteTwoButton.CheckedChanged += FavoriteTwoCheckedChanged;
			pictureBox.BackColor = SystemColors.ButtonShadow;
			pictureBox.BorderStyle = BorderStyle.Fixed3D;
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.Location = new Point(0, 25);
			pictureBox.Name = "pictureBox";
			pictureBox.Size = new Size(1008, 683);
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox.TabIndex = 2;
			pictureBox.TabStop = false;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1008, 730);
			Controls.Add(pictureBox);
			Controls.Add(toolStrip);
			Controls.Add(statusStrip);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "WMain";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "NORVATEC Viewer";
			WindowState = FormWindowState.Maximized;
			Shown += FormShown;
			KeyDown += FormKeyDown;
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			((ISupportInitialize)pictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
