/*
 * Shows a print dialog for the image held in the view's picture box: the user picks printer, paper
 * size and source, orientation, margins and resolution, and sees a preview beside the settings.
 * The constructor lays out the controls by hand, placing each from the edges of controls built
 * before it, and hooks Image_PrintPage to one PrintDocument that both the preview and real
 * printing use. On first activation the default printer is selected, SetPrintDocument copies the
 * control values into the document, and the preview is bound to it. The preview and print buttons
 * call SetPrintDocument again first, so each run uses the current control values. Image_PrintPage
 * then fits the image onto a single page inside the margins.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;

namespace Quavaza
{
/// <summary>
/// Reads only the language table, the file name and the view's picture box from the Filer; the
/// PrintDocument is the one piece of state that the preview, the print button and the page handlers
/// all act on.
/// </summary>
public class FormPrint : Form
{
    private RichTextBox       PrintText;
    /// <summary>
    /// Refers to the view's picture box object itself, so Image_PrintPage draws whatever image that
    /// box holds at the moment a page is rendered.
    /// </summary>
    private PictureBox        PrintImage;
    private Filer             mFiler      = null;
    /// <summary>
    /// Created once in the constructor; SetPrintDocument changes its settings in place, and every
    /// preview control built later is bound to this same instance.
    /// </summary>
    private PrintDocument     PDoc        = null;
    /// <summary>
    /// Gap in pixels between neighbouring controls and from the form edges; most positions in the
    /// constructor add a multiple of it to the edge of an earlier control.
    /// </summary>
    private int               mPadding    = 10;
    /// <summary>
    /// Taken from the view at construction and used as the print job's DocumentName.
    /// </summary>
    private string            FileName;
    /// <summary>
    /// Index of the next text line Text_PrintPage will draw; SetPrintDocument resets it to 0 so
    /// each new run starts from the first line.
    /// </summary>
    private int               PLine       = 0;
    private int               LineMax     = 0;
    private int               PrintPage   = 0;

    private System.Windows.Forms.Label          LabelPrint;
    private System.Windows.Forms.ComboBox       ComboBoxPrinter;
    private System.Windows.Forms.Button         ButtonPrinter;
    private System.Windows.Forms.CheckBox       CheckBoxFilePrint;
    private System.Windows.Forms.Label          LabelPaperSize;
    private System.Windows.Forms.ComboBox       ComboBoxPaperSize;
    private System.Windows.Forms.Label          LabelPaperSource;
    private System.Windows.Forms.ComboBox       ComboBoxPaperSource;
    private System.Windows.Forms.RadioButton    RadioButtonTate;
    private System.Windows.Forms.RadioButton    RadioButtonYoko;
    private System.Windows.Forms.GroupBox       GroupBoxLandscape;
    private System.Windows.Forms.Label          LabelMarginTop;
    private System.Windows.Forms.NumericUpDown  MarginTop;
    private System.Windows.Forms.Label          LabelMarginBottom;
    private System.Windows.Forms.NumericUpDown  MarginBottom;
    private System.Windows.Forms.Label          LabelMarginLeft;
    private System.Windows.Forms.NumericUpDown  MarginLeft;
    private System.Windows.Forms.Label          LabelMarginRight;
    private System.Windows.Forms.NumericUpDown  MarginRight;
    private System.Windows.Forms.GroupBox       GroupBoxMargin;
    private System.Windows.Forms.Label          LabelPrintResolution;
    private System.Windows.Forms.ComboBox       ComboBoxPrintResolution;
    private System.Windows.Forms.Label          LabelFromPage;
    private System.Windows.Forms.NumericUpDown  FromPage;
    private System.Windows.Forms.Label          LabelToPage;
    private System.Windows.Forms.NumericUpDown  ToPage;
    private System.Windows.Forms.GroupBox       GroupBoxPage;
    private System.Windows.Forms.PrintPreviewControl    PV;
    private System.Windows.Forms.Button         ButtonPreview;
    private System.Windows.Forms.Button         ButtonPrint;
    private System.Windows.Forms.Button         ButtonCancel;
    private System.ComponentModel.Container     components = null;	// 必要なデザイナ変数

    /// <summary>
    /// Controls are built top to bottom, each positioned from the Left, Top, Width or Height of
    /// controls already created, so moving one block means checking the later blocks that refer to
    /// it. Only the client width is fixed; the height comes from the bottom of the button row.
    /// </summary>
    public FormPrint( Filer f )
    {
        mFiler      = f;

        // Every caption is looked up by key in the Filer's language table rather than written as
        // literal text here.
        Lang        ln  = mFiler.mLang;

        FileName    = mFiler.mView.mFileName;

        this.PDoc   = new System.Drawing.Printing.PrintDocument();
        // Only the image handler is attached, so both preview and printing produce exactly what
        // Image_PrintPage draws.
        this.PDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler( this.Image_PrintPage );

        this.PrintImage = mFiler.mView.pictureBox1;

        // VW is the fixed client width; VH stays 0 until the buttons are placed, then becomes
        // their bottom edge plus one padding, and both values size the form and the preview.
        int    VW   = 640;
        int    VH   = 0;
        // Layout is suspended while the controls are created and positioned, and resumed at the
        // end without forcing an immediate layout pass.
        this.SuspendLayout();

        // ------------------------------
        //      プリンタを選択
        // ------------------------------
        LabelPrint              = new System.Windows.Forms.Label();
        LabelPrint.AutoSize     = true;
        LabelPrint.Location     = new System.Drawing.Point( mPadding, mPadding + 2 );
        LabelPrint.Text         = ln.GetValue( "SelectPrinter" );

        ComboBoxPrinter         = new System.Windows.Forms.ComboBox();
        // The combo starts two pixels right of the label's preferred text width, so a longer
        // translated caption pushes the printer combo and everything aligned to its Left further
        // right.
        ComboBoxPrinter.Location= new System.Drawing.Point( LabelPrint.Left + LabelPrint.PreferredWidth + 2, mPadding );
        ComboBoxPrinter.Size    = new System.Drawing.Size( 200
                                                         , Font.Height
                                                         );
        ComboBoxPrinter.DropDownStyle   = ComboBoxStyle.DropDownList;

        // Items are the installed printer names as strings; OnActivated selects the default
        // printer by comparing its name against these strings.
        for( int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++ ){
            ComboBoxPrinter.Items.Add( PrinterSettings.InstalledPrinters[i] );
        }
        ComboBoxPrinter.SelectedIndexChanged += new EventHandler( this.ComboBoxPrinter_SelectedIndexChanged );

        ButtonPrinter           = new System.Windows.Forms.Button();
        ButtonPrinter.Location  = new System.Drawing.Point( ComboBoxPrinter.Left + ComboBoxPrinter.Width + mPadding, ComboBoxPrinter.Top );
        ButtonPrinter.Text      = ln.GetValue( "ButtonPropaty" );
        ButtonPrinter.Click     += new EventHandler( this.ButtonPrinter_Click );

        // ------------------------------
        //      ファイル出力の有無
        // ------------------------------
        CheckBoxFilePrint           = new System.Windows.Forms.CheckBox();
        // Placed under the printer combo with a double gap; its height of two font lines leaves
        // room for a caption that wraps.
        CheckBoxFilePrint.Location  = new System.Drawing.Point( ComboBoxPrinter.Left, ComboBoxPrinter.Top + ComboBoxPrinter.Height + mPadding * 2 );
        CheckBoxFilePrint.Size      = new System.Drawing.Size( 200, Font.Height * 2 );
        CheckBoxFilePrint.Checked   = false;
        CheckBoxFilePrint.Text      = ln.GetValue( "CheckBoxFilePrint" );

        // ------------------------------
        //      用紙選択
        // ------------------------------
        LabelPaperSize              = new System.Windows.Forms.Label();
        LabelPaperSize.AutoSize     = true;
        LabelPaperSize.Location     = new System.Drawing.Point( mPadding, CheckBoxFilePrint.Top + CheckBoxFilePrint.Height + mPadding );
        LabelPaperSize.Text         = ln.GetValue( "SelectPaper" );

        ComboBoxPaperSize           = new System.Windows.Forms.ComboBox();
        ComboBoxPaperSize.Location  = new System.Drawing.Point( ComboBoxPrinter.Left
                                                         , LabelPaperSize.Top
                                                         );
        ComboBoxPaperSize.Size      = new System.Drawing.Size( 200
                                                         , Font.Height
                                                         );
        ComboBoxPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;
        ComboBoxPaperSize.DisplayMember = "PaperName";	// Itemの表示をPaperNameに

        // Paper sizes come from the document's printer at construction, which is the default
        // printer, and are stored as PaperSize objects so SetPrintDocument can assign the selected
        // one directly.
        for( int i = 0; i < PDoc.PrinterSettings.PaperSizes.Count; i++ ){
            ComboBoxPaperSize.Items.Add( PDoc.PrinterSettings.PaperSizes[i] );
        }
        // With no printer installed the list is empty and nothing is selected.
        if( ComboBoxPaperSize.Items.Count > 0 ) ComboBoxPaperSize.SelectedIndex = 0;
        // Mono lists a 0 x 0 "Custom" size first for CUPS printers, which cannot be previewed, so
        // the printer's default size is selected when it is in the list.
        for( int i = 0; i < ComboBoxPaperSize.Items.Count; i++ ){
            if( ((PaperSize)ComboBoxPaperSize.Items[i]).PaperName == PDoc.DefaultPageSettings.PaperSize.PaperName ) ComboBoxPaperSize.SelectedIndex = i;
        }

        LabelPaperSource            = new System.Windows.Forms.Label();
        LabelPaperSource.AutoSize   = true;
        LabelPaperSource.Location   = new System.Drawing.Point( mPadding, ComboBoxPaperSize.Top + ComboBoxPaperSize.Height + mPadding );
        LabelPaperSource.Text       = ln.GetValue( "SelectPaperSource" );

        ComboBoxPaperSource         = new System.Windows.Forms.ComboBox();
        ComboBoxPaperSource.Location= new System.Drawing.Point( ComboBoxPaperSize.Left
                                                         , LabelPaperSource.Top
                                                         );
        ComboBoxPaperSource.Size    = new System.Drawing.Size( 200
                                                         , Font.Height
                                                         );
        ComboBoxPaperSource.DropDownStyle   = ComboBoxStyle.DropDownList;
        ComboBoxPaperSource.DisplayMember   = "SourceName";	// Itemの表示をSourceNameに

        // Sources are listed from the same printer; when it reports none, nothing is selected and
        // SetPrintDocument leaves the document's source unchanged.
        for( int i = 0; i < PDoc.PrinterSettings.PaperSources.Count; i++ ){
            ComboBoxPaperSource.Items.Add( PDoc.PrinterSettings.PaperSources[i] );
        }
        if( PDoc.PrinterSettings.PaperSources.Count > 0 ) ComboBoxPaperSource.SelectedIndex = 0;

        // ------------------------------
        //      縦横の指定
        // ------------------------------
        RadioButtonTate             = new System.Windows.Forms.RadioButton();
        // Portrait starts checked; both buttons sit in one group box, which makes them mutually
        // exclusive, and their positions are relative to that box rather than to the form.
        RadioButtonTate.Location    = new System.Drawing.Point( mPadding, mPadding * 2 );
        RadioButtonTate.Checked     = true;
        RadioButtonTate.Text        = ln.GetValue( "LandscapeTate" );

        RadioButtonYoko             = new System.Windows.Forms.RadioButton();
        RadioButtonYoko.Location    = new System.Drawing.Point( mPadding, RadioButtonTate.Top + RadioButtonTate.Height + mPadding );
        RadioButtonYoko.Text        = ln.GetValue( "LandscapeYoko" );

        GroupBoxLandscape           = new System.Windows.Forms.GroupBox();
        // Three paddings below the paper source leave room for the group caption; the box is then
        // sized to enclose the lower radio button plus one padding.
        GroupBoxLandscape.Location  = new System.Drawing.Point( mPadding, ComboBoxPaperSource.Top + ComboBoxPaperSource.Height + mPadding * 3 );
        GroupBoxLandscape.Size      = new System.Drawing.Size( RadioButtonYoko.Left + RadioButtonYoko.Width + mPadding
                                                                , RadioButtonYoko.Top   + RadioButtonYoko.Height + mPadding
                                                                );
        GroupBoxLandscape.Text      = ln.GetValue( "SelectLandscape" );
        GroupBoxLandscape.FlatStyle = FlatStyle.System;

        GroupBoxLandscape.Controls.Add( RadioButtonTate );
        GroupBoxLandscape.Controls.Add( RadioButtonYoko );

        // ------------------------------
        //      マージンの指定
        // ------------------------------
        LabelMarginTop              = new System.Windows.Forms.Label();
        LabelMarginTop.AutoSize     = true;
        // The margin labels reuse the radio buttons' Top values, so the two margin rows line up
        // with the orientation rows in the group beside them.
        LabelMarginTop.Location     = new System.Drawing.Point( mPadding, RadioButtonTate.Top );
        LabelMarginTop.Text         = ln.GetValue( "MarginTop" );

        MarginTop                   = new System.Windows.Forms.NumericUpDown();
        MarginTop.Location          = new System.Drawing.Point( LabelMarginTop.Left + LabelMarginTop.Width + mPadding
                                                         , LabelMarginTop.Top
                                                         );
        MarginTop.Size              = new System.Drawing.Size( Font.Height * 4
                                                        , Font.Height * 2
                                                        );
        // Values range from 0 to 200 in steps of 1; SetPrintDocument scales them into hundredths
        // of an inch, and the other three margin spinners copy these settings from MarginTop.
        MarginTop.Maximum           = 200;
        MarginTop.Minimum           = 0;
        MarginTop.Value             = 0;
        MarginTop.Increment         = 1;
        MarginTop.TextAlign         = HorizontalAlignment.Center;

        LabelMarginBottom           = new System.Windows.Forms.Label();
        LabelMarginBottom.AutoSize  = true;
        LabelMarginBottom.Location  = new System.Drawing.Point( MarginTop.Left + MarginTop.Width + mPadding * 2, LabelMarginTop.Top );
        LabelMarginBottom.Text      = ln.GetValue( "MarginBottom" );

        MarginBottom                = new System.Windows.Forms.NumericUpDown();
        MarginBottom.Location       = new System.Drawing.Point( LabelMarginBottom.Left + LabelMarginBottom.Width + mPadding
                                                         , LabelMarginBottom.Top
                                                         );
        MarginBottom.Size           = MarginTop.Size;
        MarginBottom.Maximum        = MarginTop.Maximum;
        MarginBottom.Minimum        = MarginTop.Minimum;
        MarginBottom.Value          = MarginTop.Value;
        MarginBottom.Increment      = MarginTop.Increment;
        MarginBottom.TextAlign      = MarginTop.TextAlign;

        LabelMarginLeft             = new System.Windows.Forms.Label();
        LabelMarginLeft.AutoSize    = true;
        LabelMarginLeft.Location    = new System.Drawing.Point( LabelMarginTop.Left, RadioButtonYoko.Top );
        LabelMarginLeft.Text        = ln.GetValue( "MarginLeft" );

        MarginLeft                  = new System.Windows.Forms.NumericUpDown();
        MarginLeft.Location         = new System.Drawing.Point( MarginTop.Left, LabelMarginLeft.Top );
        MarginLeft.Size             = MarginTop.Size;
        MarginLeft.Maximum          = MarginTop.Maximum;
        MarginLeft.Minimum          = MarginTop.Minimum;
        MarginLeft.Value            = MarginTop.Value;
        MarginLeft.Increment        = MarginTop.Increment;
        MarginLeft.TextAlign        = MarginTop.TextAlign;

        LabelMarginRight            = new System.Windows.Forms.Label();
        LabelMarginRight.AutoSize   = true;
        LabelMarginRight.Location   = new System.Drawing.Point( LabelMarginBottom.Left, LabelMarginLeft.Top );
        LabelMarginRight.Text       = ln.GetValue( "MarginRight" );

        MarginRight                 = new System.Windows.Forms.NumericUpDown();
        MarginRight.Location        = new System.Drawing.Point( MarginBottom.Left, LabelMarginRight.Top );
        MarginRight.Size            = MarginTop.Size;
        MarginRight.Maximum         = MarginTop.Maximum;
        MarginRight.Minimum         = MarginTop.Minimum;
        MarginRight.Value           = MarginTop.Value;
        MarginRight.Increment       = MarginTop.Increment;
        MarginRight.TextAlign       = MarginTop.TextAlign;

        GroupBoxMargin              = new System.Windows.Forms.GroupBox();
        // Sits right of the orientation group with the same top and height; its right edge also
        // anchors the action buttons and the preview's left edge.
        GroupBoxMargin.Location     = new System.Drawing.Point( GroupBoxLandscape.Left + GroupBoxLandscape.Width + mPadding, GroupBoxLandscape.Top );
        GroupBoxMargin.Size         = new System.Drawing.Size( MarginBottom.Left + MarginBottom.Width + mPadding
                                                                , GroupBoxLandscape.Height
                                                                );
        GroupBoxMargin.Text         = ln.GetValue( "GroupMargin" );
        GroupBoxMargin.FlatStyle    = FlatStyle.System;

        GroupBoxMargin.Controls.Add( MarginTop );
        GroupBoxMargin.Controls.Add( LabelMarginTop );
        GroupBoxMargin.Controls.Add( LabelMarginLeft );
        GroupBoxMargin.Controls.Add( MarginLeft );
        GroupBoxMargin.Controls.Add( LabelMarginRight );
        GroupBoxMargin.Controls.Add( MarginRight );
        GroupBoxMargin.Controls.Add( LabelMarginBottom );
        GroupBoxMargin.Controls.Add( MarginBottom );

        // ------------------------------
        //      解像度
        // ------------------------------
        LabelPrintResolution            = new System.Windows.Forms.Label();
        LabelPrintResolution.AutoSize   = true;
        // The resolution row starts two paddings below the orientation and margin groups; the
        // combo beside it is raised two pixels to line up with the label text.
        LabelPrintResolution.Location   = new System.Drawing.Point( mPadding, GroupBoxLandscape.Top + GroupBoxLandscape.Height + mPadding * 2 );
        LabelPrintResolution.Text       = ln.GetValue( "LabelPrintResolution" );

        ComboBoxPrintResolution         = new System.Windows.Forms.ComboBox();
        ComboBoxPrintResolution.Location= new System.Drawing.Point( LabelPrintResolution.Left + LabelPrintResolution.PreferredWidth
                                                         , LabelPrintResolution.Top - 2
                                                         );
        ComboBoxPrintResolution.Size    = new System.Drawing.Size( 80
                                                         , Font.Height
                                                         );
        ComboBoxPrintResolution.DropDownStyle   = ComboBoxStyle.DropDownList;
        ComboBoxPrintResolution.DisplayMember   = "Kind";	// Itemの表示をKindに

        for( int i = 0; i < PDoc.PrinterSettings.PrinterResolutions.Count; i++ ){
            ComboBoxPrintResolution.Items.Add( PDoc.PrinterSettings.PrinterResolutions[i] );
        }
        // The first reported resolution is the initial choice, when the printer reports any. Items
        // display their Kind.
        if( ComboBoxPrintResolution.Items.Count > 0 ) ComboBoxPrintResolution.SelectedIndex = 0;

        // ------------------------------
        //      対象ページ
        // ------------------------------
        LabelFromPage               = new System.Windows.Forms.Label();
        LabelFromPage.AutoSize      = true;
        LabelFromPage.Location      = new System.Drawing.Point( mPadding, mPadding * 2 );
        LabelFromPage.Text          = ln.GetValue( "LabelFromPage" );

        FromPage                    = new System.Windows.Forms.NumericUpDown();
        FromPage.Location           = new System.Drawing.Point( LabelFromPage.Left + LabelFromPage.Width
                                                         , LabelFromPage.Top
                                                         );
        FromPage.Size               = MarginTop.Size;
        FromPage.Minimum            = 1;
        FromPage.Maximum            = 1;
        FromPage.Value              = 1;
        FromPage.Increment          = 1;
        FromPage.TextAlign          = MarginTop.TextAlign;

        LabelToPage                 = new System.Windows.Forms.Label();
        LabelToPage.AutoSize        = true;
        LabelToPage.Location        = new System.Drawing.Point( LabelFromPage.Left, LabelFromPage.Top + LabelFromPage.Height + mPadding );
        LabelToPage.Text            = ln.GetValue( "LabelToPage" );

        ToPage                      = new System.Windows.Forms.NumericUpDown();
        ToPage.Location             = new System.Drawing.Point( FromPage.Left
                                                         , LabelToPage.Top
                                                         );
        ToPage.Size                 = MarginTop.Size;
        ToPage.Minimum              = 1;
        ToPage.Maximum              = FromPage.Maximum;
        ToPage.Value                = ToPage.Maximum;
        ToPage.Increment            = MarginTop.Increment;
        ToPage.TextAlign            = MarginTop.TextAlign;

        GroupBoxPage                = new System.Windows.Forms.GroupBox();
        GroupBoxPage.Location       = new System.Drawing.Point( mPadding, ComboBoxPrintResolution.Top + ComboBoxPrintResolution.Height + mPadding * 2 );
        GroupBoxPage.Size           = new System.Drawing.Size( ToPage.Left + ToPage.Width + mPadding
                                                                , ToPage.Top   + ToPage.Height + mPadding
                                                                );
        GroupBoxPage.Text           = ln.GetValue( "GroupPage" );
        GroupBoxPage.FlatStyle      = FlatStyle.System;

        GroupBoxPage.Controls.Add( LabelFromPage );
        GroupBoxPage.Controls.Add( FromPage );
        GroupBoxPage.Controls.Add( LabelToPage );
        GroupBoxPage.Controls.Add( ToPage );

        // ------------------------------
        //      印刷ボタン
        // ------------------------------
        ButtonCancel                = new System.Windows.Forms.Button();
        ButtonCancel.DialogResult   = System.Windows.Forms.DialogResult.Cancel;
        // Button size follows the font's point size, truncated to an integer: a 9-point font gives
        // 90 by 27 pixels, and the other two buttons copy this size.
        ButtonCancel.Size           = new System.Drawing.Size( (int)Font.Size * 10, (int)Font.Size * 3 );
        // Cancel is right-aligned with the margin group's right edge; Print and then Preview are
        // placed leftward from it, each one padding apart on the same row.
        ButtonCancel.Location       = new System.Drawing.Point( GroupBoxMargin.Left
                                                                    + GroupBoxMargin.Width
                                                                    - ButtonCancel.Width
                                                                    , ComboBoxPrintResolution.Top
                                                                    + ComboBoxPrintResolution.Height
                                                                    + mPadding * 2
                                                                    );
        ButtonCancel.Text           = ln.GetValue( "ButtonCancel" );

        ButtonPrint                 = new System.Windows.Forms.Button();
        ButtonPrint.DialogResult    = System.Windows.Forms.DialogResult.OK;
        ButtonPrint.Size            = ButtonCancel.Size;
        ButtonPrint.Location        = new System.Drawing.Point( ButtonCancel.Left - ButtonPrint.Width - mPadding, ButtonCancel.Top );
        ButtonPrint.Text            = ln.GetValue( "ButtonPrint" );
        ButtonPrint.Click           += new EventHandler( this.ButtonPrint_Click );

        ButtonPreview               = new System.Windows.Forms.Button();
        ButtonPreview.Size          = ButtonCancel.Size;
        ButtonPreview.Location      = new System.Drawing.Point( ButtonPrint.Left - ButtonPreview.Width - mPadding
                                                                    , ButtonCancel.Top
                                                                    );
        ButtonPreview.Text          = ln.GetValue( "ButtonPrintPreview" );
        ButtonPreview.Click         += new EventHandler( this.ButtonPreview_Click );


        // ------------------------------
        //      印刷プレビュー
        // ------------------------------
            VH              = ButtonPrint.Top + ButtonPrint.Height + mPadding;

        // The preview fills the area right of the margin group, one padding from the top and from
        // the bottom; its width is 640 minus its left edge minus 10.
        PV                  = new System.Windows.Forms.PrintPreviewControl();
        PV.Location         = new System.Drawing.Point( GroupBoxMargin.Left + GroupBoxMargin.Width + mPadding, mPadding );
        PV.Size             = new System.Drawing.Size( VW - PV.Left - mPadding
                                                        , VH - mPadding * 2
                                                        );

        // Enter triggers the Print button, and Escape triggers Cancel, which closes the dialog
        // with a Cancel result.
        AcceptButton                        = ButtonPrint;
        CancelButton                        = ButtonCancel;
        // The client height comes from the button row, so the window grows taller if any block
        // above the buttons grows.
        ClientSize                          = new System.Drawing.Size( VW, VH );
        ShowInTaskbar                       = false;
        Text                                = ln.GetValue( "TitlePrint" );

        this.Controls.Add( LabelPrint );
        this.Controls.Add( ComboBoxPrinter );
        this.Controls.Add( ButtonPrinter );
        this.Controls.Add( LabelPaperSize );
        this.Controls.Add( ComboBoxPaperSize );
        this.Controls.Add( LabelPaperSource );
        this.Controls.Add( ComboBoxPaperSource );
        this.Controls.Add( GroupBoxLandscape );
        this.Controls.Add( GroupBoxMargin );
        this.Controls.Add( LabelPrintResolution );
        this.Controls.Add( ComboBoxPrintResolution );
        this.Controls.Add( PV );
        this.Controls.Add( ButtonPreview );
        this.Controls.Add( ButtonPrint );
        this.Controls.Add( ButtonCancel );
        this.ResumeLayout(false);
    }

    /**
     * @MethodName  Dispose
     * @Summary     アプリケーションで使用されているすべてのリソースをクリーンアップします。
     */
    protected override void Dispose( bool disposing )
    {
        if( disposing ){
            if(components != null){
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    /**
     * @MethodName  OnActivated
     * @Summary     アクティブになると、初期設定を行います。
     */
    private bool    ActiveSw    = false;
    /// <summary>
    /// The setup below runs only once, on first activation, guarded by ActiveSw; later activations
    /// only call the base handler. Binding the document to the preview here means the first preview
    /// is rendered with the settings just applied.
    /// </summary>
    protected override void OnActivated( EventArgs e )
    {
        base.OnActivated( e );
        if( ActiveSw ) return;

        // When the document's printer is the system default, the combo entry with the same name is
        // selected; otherwise the printer combo keeps no selection.
        if( PDoc.PrinterSettings.IsDefaultPrinter ){
            for( int i = 0; i < ComboBoxPrinter.Items.Count; i++ ){
                if( PDoc.PrinterSettings.PrinterName == (string)ComboBoxPrinter.Items[i] ){
                    ComboBoxPrinter.SelectedIndex = i;
                    break;
                }
            }
        }

        // The flag is set before the document is configured, so this block cannot run again for
        // the form even if those steps raise another activation.
        ActiveSw = true;

        // SetPrintDocument stops before paper, margin and resolution settings when the printer is
        // not valid; the preview is bound here either way.
        this.SetPrintDocument();
        this.PV.Document = PDoc;
    }

    /**
     * @MethodName  OnResize
     * @Summary     印刷プレビューをリサイズします。
     */
    protected override void OnResize( EventArgs e )
    {
        base.OnResize( e );

        // The preview keeps its left edge and stretches to the right and bottom of the client
        // area, leaving one padding on the right and at top and bottom; Refresh redraws it at the
        // new size.
        this.PV.Size = new System.Drawing.Size( ClientSize.Width - PV.Left - mPadding
                                    ,ClientSize.Height - mPadding * 2
                                    );
        this.PV.Refresh();
    }


    #region -- コード(未) --

    /**
     * @MethodName  ComboBoxPrinter_SelectedIndexChanged
     * @Summary     プリンター選択の事象。
     */
    private void ComboBoxPrinter_SelectedIndexChanged( object sender, EventArgs e )
    {

    }

    /**
     * @MethodName  ButtonPrinter_Click
     * @Summary     プリンターのプロパティ事象。
     */
    private void ButtonPrinter_Click( object sender, EventArgs e )
    {
    }

    /**
     * @MethodName  ButtonPreview_Click
     * @Summary     プレビュー事象。
     */
    private void ButtonPreview_Click( object sender, EventArgs e )
    {
        // The old preview control is taken off the form and disposed, and a new one bound to the
        // same document replaces it.
        this.Controls.Remove( this.PV );
        this.PV.Dispose();

        // Settings are applied before the new control is bound, so its first rendering already
        // uses them.
        this.SetPrintDocument();
        this.PV                 = new System.Windows.Forms.PrintPreviewControl();
        this.PV.Location        = new System.Drawing.Point( GroupBoxMargin.Left + GroupBoxMargin.Width + mPadding, mPadding );
        // Sized from the current client area by the same rule OnResize uses, so a window resized
        // earlier keeps its layout.
        this.PV.Size            = new System.Drawing.Size( this.ClientSize.Width - PV.Left - mPadding
                                                        , this.ClientSize.Height - mPadding * 2
                                                        );

        // On Mono the old preview's controller stays in the document and the new preview would
        // not use its own, so the document gets back a plain one.
        this.PDoc.PrintController = new StandardPrintController();
        this.PV.Document        = this.PDoc;	// プレビューに利用するドキュメントを設定
        this.Controls.Add( this.PV );
        this.Refresh();
    }

    /**
     * @MethodName  ButtonPrint_Click
     * @Summary     印刷事象。
     */
    private void ButtonPrint_Click( object sender, EventArgs e )
    {
        // Settings are reapplied just before printing, so anything changed since the last preview
        // is included. Because this button's DialogResult is OK, the form closes once this handler
        // returns, unless the printer is not valid: then nothing is printed and the form stays.
        if( !this.SetPrintDocument() ){ this.DialogResult = DialogResult.None; return; }
        // On Mono the preview leaves its own controller in the document, so a printing one is set.
        this.PDoc.PrintController = new PrintControllerWithStatusDialog( new StandardPrintController() );
        // Print raises Image_PrintPage for each page; that handler sets HasMorePages to false, so
        // one page is sent.
        this.PDoc.Print();
    }


    /**
     * @MethodName  SetPrintDocument
     * @Summary     印刷ドキュメントを初期化する。
     */
    private bool    SetPrintDocument()
    {
        // Copies the dialog's settings into PDoc and returns true, or returns false just after
        // setting the printer name and file flag when the printer is not valid and output is not
        // going to a file; the later settings then keep their previous values. The printer name is
        // the combo's displayed text.
        this.PDoc.PrinterSettings.PrinterName   = this.ComboBoxPrinter.Text;
        this.PDoc.PrinterSettings.PrintToFile   = this.CheckBoxFilePrint.Checked;

        // Printing to a file skips the validity check, so output can still be produced for a
        // printer name that IsValid would reject.
        if( !this.PDoc.PrinterSettings.PrintToFile ){
            // 有効なコントロールかチェックしない場合は失敗する
            if( !this.PDoc.PrinterSettings.IsValid ) return false;
        }

        // The selected items themselves are applied: the combo boxes were filled from the default
        // printer's lists, which an index into another printer's lists would not match.
        this.PDoc.DefaultPageSettings.PaperSize     = (PaperSize)ComboBoxPaperSize.SelectedItem;
        // The source is assigned only when one is selected; with an empty list the document keeps
        // its previous source.
        if( ComboBoxPaperSource.SelectedIndex >= 0 ) this.PDoc.DefaultPageSettings.PaperSource   = (PaperSource)ComboBoxPaperSource.SelectedItem;

        // The two radio buttons share a group box, so one of them is checked and exactly one of
        // these lines sets the orientation.
        if( this.RadioButtonTate.Checked )  this.PDoc.DefaultPageSettings.Landscape = false;
        if( this.RadioButtonYoko.Checked )  this.PDoc.DefaultPageSettings.Landscape = true;

        // Colour output follows what the printer reports it supports; there is no control for it
        // in the dialog.
        if( this.PDoc.PrinterSettings.SupportsColor ) this.PDoc.DefaultPageSettings.Color = true;
        else                                          this.PDoc.DefaultPageSettings.Color = false;

        // Margins takes left, right, top and bottom in hundredths of an inch; each spinner value
        // is scaled by 3.937 and truncated, so 10 becomes 39 and the maximum of 200 becomes 787.
        this.PDoc.DefaultPageSettings.Margins           = new System.Drawing.Printing.Margins( (int)((int)(this.MarginLeft.Value) * 3.937)
                                                                                      ,(int)((int)(this.MarginRight.Value) * 3.937)
                                                                                      ,(int)((int)(this.MarginTop.Value) * 3.937)
                                                                                      ,(int)((int)(this.MarginBottom.Value) * 3.937)
                                                                                      );

        // The resolution is the selected item too, the same way as the paper size, when there is
        // one.
        if( ComboBoxPrintResolution.SelectedIndex >= 0 ) PDoc.DefaultPageSettings.PrinterResolution  = (PrinterResolution)ComboBoxPrintResolution.SelectedItem;
        // The print job carries the view's file name as its document name.
        PDoc.DocumentName               = FileName;
        // Rewinds the text line cursor so a later text print starts again at the first line.
        PLine = 0;
        return true;
    }

    /**
     * @MethodName  Text_PrintPage
     * @Summary     行毎印刷制御。
     */
    private void Text_PrintPage( object sender, System.Drawing.Printing.PrintPageEventArgs e )
    {
        // 余白を取得
        float LeftMargin    = e.MarginBounds.Left;
        float TopMargin     = e.MarginBounds.Top;
        float PageWidth     = e.MarginBounds.Width;
        float PageHeight    = e.MarginBounds.Height;

        // フォントの高さを求める
        float FontHight     = PrintText.Font.GetHeight( e.Graphics );

        // 印刷可能な行数を求める
        int    PrintLine    = (int)( PageHeight / FontHight );

        // 印刷
        for ( int i = 0 ; i < PrintLine ; i++ ){
            // PLine carries over between calls, so each page continues where the previous one
            // stopped; running past the last line ends the job.
            if ( PLine >= PrintText.Lines.Length ){
                e.HasMorePages = false;	// 改ページ終了
                return;
            }

            float   y       = TopMargin + ( i * FontHight );
            string  buf     = PrintText.Lines[PLine++].Replace( "\t", "    " );
            e.Graphics.DrawString(buf  , PrintText.Font, Brushes.Black, LeftMargin, y, new System.Drawing.StringFormat() );
            // A white strip is painted from the right edge of the margin bounds to the page's
            // right edge over the line just drawn, hiding any text that ran past the printable
            // width.
            e.Graphics.FillRectangle( Brushes.White, LeftMargin + PageWidth, y, e.PageBounds.Width - LeftMargin - PageWidth, FontHight);
        }
        e.HasMorePages = true;
    }

    #endregion -- コード(未) --

    #region -- 画像印刷 --
    /// <summary>
    /// Draws the picture box image once, scaled to fit inside the margin bounds with its aspect
    /// ratio kept and centred in that area, and then ends the job after this single page.
    /// </summary>
    private void  Image_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
    {

        float   LeftMargin  = e.MarginBounds.Left;
        float   TopMargin   = e.MarginBounds.Top;
        float   PageWidth   = e.MarginBounds.Width;
        float   PageHeight  = e.MarginBounds.Height;

        float   Scale       = 1.0f;

        // 倍率を求める
        // PageBounds 用紙サイズ全体 MarginBounds 印刷可能な最大領域（マージンを除く）
        float   WScale = PageWidth / PrintImage.Image.Width;
        float   HScale = PageHeight / PrintImage.Image.Height;

        // An image smaller than the margin area gets a scale above 1 and is enlarged until one
        // side touches the margins.
        if( WScale < HScale ) Scale = WScale; else Scale = HScale;

        // 描画サイズを求める
        float   Width   = PrintImage.Image.Width * Scale;
        float   Height  = PrintImage.Image.Height * Scale;

        // 描画位置を求める
        float   Left    = LeftMargin + ( PageWidth - Width ) / 2;
        // Centring adds half the spare room on each axis: in the example above Left stays at
        // LeftMargin and Top becomes TopMargin plus 225. The clamps keep the image from starting
        // above or left of the margin bounds.
        if( Left < LeftMargin ) Left = LeftMargin;
        float   Top     = TopMargin + ( PageHeight - Height ) / 2;
        if( Top < TopMargin ) Top = TopMargin;

        // 描画する
        e.Graphics.DrawImage( PrintImage.Image, Left, Top, Width, Height );

        // Ending here means each preview or print produces exactly one page.
        e.HasMorePages = false;
    }
    #endregion -- 画像印刷 --

}

}
