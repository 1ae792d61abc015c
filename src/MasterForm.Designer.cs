// Designer half of MasterForm: creates and lays out the ribbon, menus and drawing control.
namespace mm
{
	partial class MasterForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.DrawPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.ViewPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.CheckPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.ViewTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.LookLeft = new DevComponents.DotNetBar.ButtonItem();
			this.LookBottom = new DevComponents.DotNetBar.ButtonItem();
			this.LookTop = new DevComponents.DotNetBar.ButtonItem();
			this.LookFront = new DevComponents.DotNetBar.ButtonItem();
			this.LookBack = new DevComponents.DotNetBar.ButtonItem();
			this.LookRight = new DevComponents.DotNetBar.ButtonItem();
			this.LookSE = new DevComponents.DotNetBar.ButtonItem();
			this.LookNW = new DevComponents.DotNetBar.ButtonItem();
			this.LookSW = new DevComponents.DotNetBar.ButtonItem();
			this.LookNE = new DevComponents.DotNetBar.ButtonItem();
			this.CheckTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.DrawTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.Logo = new DevComponents.DotNetBar.LabelItem();
			this.ViewScreen = new DevComponents.DotNetBar.RibbonBar();
			this.ViewOrientation = new DevComponents.DotNetBar.RibbonBar();
			this.CheckQuery = new DevComponents.DotNetBar.RibbonBar();
			this.CheckAnnotate = new DevComponents.DotNetBar.RibbonBar();
			this.CheckDimension = new DevComponents.DotNetBar.RibbonBar();
			this.CheckText = new DevComponents.DotNetBar.RibbonBar();
			this.DrawInsert = new DevComponents.DotNetBar.RibbonBar();
			this.DrawModify = new DevComponents.DotNetBar.RibbonBar();
			this.itemContainer43 = new DevComponents.DotNetBar.ItemContainer();
			this.SurveyPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.SurveyPrepare = new DevComponents.DotNetBar.RibbonBar();
			this.FormatPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.ModifyTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.QueryLining = new DevComponents.DotNetBar.ItemContainer();
			this.PointContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.PointContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.PointNumberContainer = new mm.AdjustedControlContainerItem();
			this.PointStepContainer = new mm.AdjustedControlContainerItem();
			this.PointContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.PointCodeContainer = new mm.AdjustedControlContainerItem();
			this.PointContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.PointSymbolContainer = new mm.AdjustedControlContainerItem();
			this.PointSizeContainer = new mm.AdjustedControlContainerItem();
			this.PointContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.PointContainer6 = new DevComponents.DotNetBar.ItemContainer();
			this.PointNContainer = new mm.AdjustedControlContainerItem();
			this.PointNOffContainer = new mm.AdjustedControlContainerItem();
			this.PointContainer7 = new DevComponents.DotNetBar.ItemContainer();
			this.PointEContainer = new mm.AdjustedControlContainerItem();
			this.PointContainer8 = new DevComponents.DotNetBar.ItemContainer();
			this.PointZContainer = new mm.AdjustedControlContainerItem();
			this.PointZOffContainer = new mm.AdjustedControlContainerItem();
			this.PointEOffContainer = new mm.AdjustedControlContainerItem();
			this.TextContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.DimensionContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.DimensionContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.DimensionContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.TextContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.TextContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.QueryContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.itemContainer21 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyContainer6 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyContainer7 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.SurveyPoints = new DevComponents.DotNetBar.RibbonBar();
			this.CalcPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.CalcTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.CalcCategory = new DevComponents.DotNetBar.RibbonBar();
			this.CategoryContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.CategoryContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.CategoryControlContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.CategoryContainer3 = new mm.AdjustedControlContainerItem();
			this.CategoryContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.CalcResult = new DevComponents.DotNetBar.RibbonBar();
			this.ResultsContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.ResultsContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.ResultCountLabel = new DevComponents.DotNetBar.LabelItem();
			this.ResultCountContainer = new mm.AdjustedControlContainerItem();
			this.ResultContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.ResultLengthLabel = new DevComponents.DotNetBar.LabelItem();
			this.ResultLengthContainer = new mm.AdjustedControlContainerItem();
			this.ResultsContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.ResultAreaLabel = new DevComponents.DotNetBar.LabelItem();
			this.ResultAreaContainer = new mm.AdjustedControlContainerItem();
			this.CAD = new VectorDraw.Professional.Control.VectorDrawBaseControl();
			this.InsertPoint = new DevComponents.DotNetBar.ButtonItem();
			this.InsertLine = new DevComponents.DotNetBar.ButtonItem();
			this.InsertPoly = new DevComponents.DotNetBar.ButtonItem();
			this.InsertXLine = new DevComponents.DotNetBar.ButtonItem();
			this.InsertFill = new DevComponents.DotNetBar.ButtonItem();
			this.InsertArcCE = new DevComponents.DotNetBar.ButtonItem();
			this.InsertImage = new DevComponents.DotNetBar.ButtonItem();
			this.InsertBlock = new DevComponents.DotNetBar.ButtonItem();
			this.InsertCircleCR = new DevComponents.DotNetBar.ButtonItem();
			this.InsertXRay = new DevComponents.DotNetBar.ButtonItem();
			this.InsertCircle2P = new DevComponents.DotNetBar.ButtonItem();
			this.InsertCircle3P = new DevComponents.DotNetBar.ButtonItem();
			this.InsertArc3P = new DevComponents.DotNetBar.ButtonItem();
			this.InsertEllipse = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent = new DevComponents.DotNetBar.ButtonItem();
			this.Menu = new DevComponents.DotNetBar.ButtonItem();
			this.FileNew = new DevComponents.DotNetBar.ButtonItem();
			this.FileOpen = new DevComponents.DotNetBar.ButtonItem();
			this.FileSave = new DevComponents.DotNetBar.ButtonItem();
			this.FileSaveAs = new DevComponents.DotNetBar.ButtonItem();
			this.FileSaveBackground = new DevComponents.DotNetBar.ButtonItem();
			this.FilePrint = new DevComponents.DotNetBar.ButtonItem();
			this.FilePurge = new DevComponents.DotNetBar.ButtonItem();
			this.FileXRefs = new DevComponents.DotNetBar.ButtonItem();
			this.FileSettings = new DevComponents.DotNetBar.ButtonItem();
			this.FileAbout = new DevComponents.DotNetBar.ButtonItem();
			this.FileClose = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent10 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent1 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent2 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent3 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent4 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent5 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent6 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent7 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent8 = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecent9 = new DevComponents.DotNetBar.ButtonItem();
			this.MenuUndo = new DevComponents.DotNetBar.ButtonItem();
			this.MenuRedo = new DevComponents.DotNetBar.ButtonItem();
			this.CalcMarking = new DevComponents.DotNetBar.RibbonBar();
			this.CheckContent = new DevComponents.DotNetBar.RibbonBar();
			this.ScreenLayout = new DevComponents.DotNetBar.ButtonItem();
			this.LayoutModel = new DevComponents.DotNetBar.ButtonItem();
			this.ViewLook = new DevComponents.DotNetBar.ButtonItem();
			this.ViewOrbit = new DevComponents.DotNetBar.ButtonItem();
			this.Style = new DevComponents.DotNetBar.StyleManager(this.components);
			this.Ribbon = new DevComponents.DotNetBar.RibbonControl();
			this.PointSize = new mm.TextComboBox();
			this.InsertRect = new DevComponents.DotNetBar.ButtonItem();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.ModifyFront = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyMove = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyErase = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyOffset = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyExplode = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyTrim = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyExtend = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyBack = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyRotate = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyScale = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyCopy = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyCopyMirror = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyMoveMirror = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyJoin = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyFillet = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyMeasure = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyDivide = new DevComponents.DotNetBar.ButtonItem();
			this.QueryInfo = new DevComponents.DotNetBar.ButtonItem();
			this.QueryPosition = new DevComponents.DotNetBar.ButtonItem();
			this.QueryLength = new DevComponents.DotNetBar.ButtonItem();
			this.QueryArea = new DevComponents.DotNetBar.ButtonItem();
			this.QueryInline = new DevComponents.DotNetBar.ButtonItem();
			this.QueryDimensions = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionAligned = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionAngle = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionRadius = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionDiameter = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionAuto = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionAutoContinuous = new DevComponents.DotNetBar.ButtonItem();
			this.TextInsert = new DevComponents.DotNetBar.ButtonItem();
			this.TextMultiline = new DevComponents.DotNetBar.ButtonItem();
			this.TextEdit = new DevComponents.DotNetBar.ButtonItem();
			this.TextArrow = new DevComponents.DotNetBar.ButtonItem();
			this.AnnotateDraw = new DevComponents.DotNetBar.ButtonItem();
			this.ContentUnit = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.DimensionContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.DimensionContainer6 = new DevComponents.DotNetBar.ItemContainer();
			this.TextContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.DimensionControlContainer1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.DimensionStyle = new mm.TextComboBox();
			this.TextContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.TextControlContainer1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.TextStyle = new mm.TextComboBox();
			this.ContentScale = new DevComponents.DotNetBar.ButtonItem();
			this.GroundPanel = new DevComponents.DotNetBar.RibbonPanel();
			this.GroundTriangulate = new DevComponents.DotNetBar.RibbonBar();
			this.TriangulatePoints = new DevComponents.DotNetBar.ButtonItem();
			this.TriangulatePoly = new DevComponents.DotNetBar.ButtonItem();
			this.TriangulateConstraint = new DevComponents.DotNetBar.ButtonItem();
			this.GroundRegion = new DevComponents.DotNetBar.RibbonBar();
			this.RegionDraw = new DevComponents.DotNetBar.ButtonItem();
			this.RegionLevel = new DevComponents.DotNetBar.ButtonItem();
			this.GroundExport = new DevComponents.DotNetBar.RibbonBar();
			this.GroundModify = new DevComponents.DotNetBar.RibbonBar();
			this.ModifyCutFill = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareCheck = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareHelmert = new DevComponents.DotNetBar.ButtonItem();
			this.PointNumber = new System.Windows.Forms.TextBox();
			this.PointStep = new System.Windows.Forms.TextBox();
			this.PointCode = new mm.TextComboBox();
			this.PointSymbol = new mm.ImageComboBox();
			this.PointN = new System.Windows.Forms.TextBox();
			this.PointNOff = new System.Windows.Forms.TextBox();
			this.NEZLock = new DevComponents.DotNetBar.ButtonItem();
			this.NShow = new DevComponents.DotNetBar.ButtonItem();
			this.EShow = new DevComponents.DotNetBar.ButtonItem();
			this.PointZOff = new System.Windows.Forms.TextBox();
			this.PointZ = new System.Windows.Forms.TextBox();
			this.PointE = new System.Windows.Forms.TextBox();
			this.ZShow = new DevComponents.DotNetBar.ButtonItem();
			this.PointEOff = new System.Windows.Forms.TextBox();
			this.ZLock = new DevComponents.DotNetBar.ButtonItem();
			this.NumberShow = new DevComponents.DotNetBar.ButtonItem();
			this.CodeShow = new DevComponents.DotNetBar.ButtonItem();
			this.PointInsert = new DevComponents.DotNetBar.ButtonItem();
			this.Sensor = new DevComponents.DotNetBar.ButtonItem();
			this.PointsSelectAll = new DevComponents.DotNetBar.ButtonItem();
			this.PointsImport = new DevComponents.DotNetBar.ButtonItem();
			this.PointsExport = new DevComponents.DotNetBar.ButtonItem();
			this.PointsControl = new DevComponents.DotNetBar.ButtonItem();
			this.PointsList = new DevComponents.DotNetBar.ButtonItem();
			this.SurveySensor = new DevComponents.DotNetBar.RibbonBar();
			this.PointSymbolImages = new System.Windows.Forms.ImageList(this.components);
			this.SurveyPoint = new DevComponents.DotNetBar.RibbonBar();
			this.SurveyTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.PointNumberLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointStepLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointCodeLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointSymbolLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointSizeLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointNLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointNOffLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointELabel = new DevComponents.DotNetBar.LabelItem();
			this.PointEOffLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointZLabel = new DevComponents.DotNetBar.LabelItem();
			this.PointZOffLabel = new DevComponents.DotNetBar.LabelItem();
			this.ModifySelect = new DevComponents.DotNetBar.RibbonBar();
			this.SelectAll = new DevComponents.DotNetBar.ButtonItem();
			this.SelectNone = new DevComponents.DotNetBar.ButtonItem();
			this.SelectFilter = new DevComponents.DotNetBar.ButtonItem();
			this.GroundTriangles = new DevComponents.DotNetBar.RibbonBar();
			this.TrianglesRemove = new DevComponents.DotNetBar.ButtonItem();
			this.TrianglesAdd = new DevComponents.DotNetBar.ButtonItem();
			this.TrianglesSwap = new DevComponents.DotNetBar.ButtonItem();
			this.TriangulateUnion = new DevComponents.DotNetBar.ButtonItem();
			this.TriangulateBoundary = new DevComponents.DotNetBar.ButtonItem();
			this.RegionLevelPoint = new DevComponents.DotNetBar.ButtonItem();
			this.ScreenRefresh = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyFormat = new DevComponents.DotNetBar.RibbonBar();
			this.FormatContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.FormatContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.FormatLineLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatLineContainer = new mm.AdjustedControlContainerItem();
			this.FormatContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.FormatLine = new mm.TextComboBox();
			this.FormatColor = new mm.ColorComboBox();
			this.FormatColorLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatColorContainer = new mm.AdjustedControlContainerItem();
			this.FormatWidthLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatWidthContainer = new mm.AdjustedControlContainerItem();
			this.FormatWidth = new mm.TextComboBox();
			this.FormatHeightLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatHeightContainer = new mm.AdjustedControlContainerItem();
			this.FormatAlignLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatAlignContainer = new mm.AdjustedControlContainerItem();
			this.FormatFillLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatAlign = new mm.ImageComboBox();
			this.FormatAngleLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatScaleLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatScaleContainer = new mm.AdjustedControlContainerItem();
			this.FormatAngleContainer = new mm.AdjustedControlContainerItem();
			this.FormatFill = new mm.TextComboBox();
			this.FormatFillContainer = new mm.AdjustedControlContainerItem();
			this.FormatShapeLabel = new DevComponents.DotNetBar.LabelItem();
			this.FormatContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyClipboard = new DevComponents.DotNetBar.RibbonBar();
			this.ClipboardPaste = new DevComponents.DotNetBar.ButtonItem();
			this.FormatReset = new DevComponents.DotNetBar.ButtonItem();
			this.FormatPick = new DevComponents.DotNetBar.ButtonItem();
			this.PropColor = new mm.ColorComboBox();
			this.FormatContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.TextAlignImages = new System.Windows.Forms.ImageList(this.components);
			this.FormatScale = new System.Windows.Forms.TextBox();
			this.FormatAngle = new System.Windows.Forms.TextBox();
			this.FormatHeight = new System.Windows.Forms.TextBox();
			this.FormatClose = new DevComponents.DotNetBar.ButtonItem();
			this.FormatSpline = new DevComponents.DotNetBar.ButtonItem();
			this.ClipboardCut = new DevComponents.DotNetBar.ButtonItem();
			this.ClipboardCopy = new DevComponents.DotNetBar.ButtonItem();
			this.CheckPrepare = new DevComponents.DotNetBar.RibbonBar();
			this.PrepareBlocks = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.itemContainer18 = new DevComponents.DotNetBar.ItemContainer();
			this.PrepareOrientation = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer19 = new DevComponents.DotNetBar.ItemContainer();
			this.PrepareFlatten = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyBreak = new DevComponents.DotNetBar.ButtonItem();
			this.PointAuto = new DevComponents.DotNetBar.ButtonItem();
			this.ResultElevationLabel = new DevComponents.DotNetBar.LabelItem();
			this.ResultElevationContainer = new mm.TightAdjustedControlContainerItem();
			this.ResultHeightContainer = new mm.AdjustedControlContainerItem();
			this.ResultWallLabel = new DevComponents.DotNetBar.LabelItem();
			this.ResultWallContainer = new mm.AdjustedControlContainerItem();
			this.ResultVolumeContainer = new mm.AdjustedControlContainerItem();
			this.ResultVolumeLabel = new DevComponents.DotNetBar.LabelItem();
			this.CategoryList = new mm.TextComboBox();
			this.CategoryReport = new DevComponents.DotNetBar.ButtonItem();
			this.CategoryInclude = new DevComponents.DotNetBar.ButtonItem();
			this.ResultCountMinus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultCountNone = new DevComponents.DotNetBar.ButtonItem();
			this.ResultLengthPlus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultLengthMinus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultLengthNone = new DevComponents.DotNetBar.ButtonItem();
			this.ResultAreaPlus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultAreaMinus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultAreaNone = new DevComponents.DotNetBar.ButtonItem();
			this.MarkCount = new DevComponents.DotNetBar.ButtonItem();
			this.MarkLine = new DevComponents.DotNetBar.ButtonItem();
			this.MarkArea = new DevComponents.DotNetBar.ButtonItem();
			this.ResultCountPlus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultElevation = new System.Windows.Forms.TextBox();
			this.ResultHeight = new System.Windows.Forms.TextBox();
			this.ResultWallPlus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultWallMinus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultWallNone = new DevComponents.DotNetBar.ButtonItem();
			this.ResultWall = new System.Windows.Forms.TextBox();
			this.ResultVolumePlus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultVolumeMinus = new DevComponents.DotNetBar.ButtonItem();
			this.ResultVolumeNone = new DevComponents.DotNetBar.ButtonItem();
			this.ResultVolume = new System.Windows.Forms.TextBox();
			this.ResultCount = new System.Windows.Forms.TextBox();
			this.ResultLength = new System.Windows.Forms.TextBox();
			this.ResultArea = new System.Windows.Forms.TextBox();
			this.ResultPick = new DevComponents.DotNetBar.ButtonItem();
			this.MarkWall = new DevComponents.DotNetBar.ButtonItem();
			this.MarkContinuous = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionAutoContinuous2 = new DevComponents.DotNetBar.ButtonItem();
			this.FileDeleteXProps = new DevComponents.DotNetBar.ButtonItem();
			this.FileRecover = new DevComponents.DotNetBar.ButtonItem();
			this.GroundTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.FileSaveBackgrounds = new DevComponents.DotNetBar.ButtonItem();
			this.PointsLeveling = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareHelmert3d = new DevComponents.DotNetBar.ButtonItem();
			this.PointsSelectArea = new DevComponents.DotNetBar.ButtonItem();
			this.PointsSelect = new DevComponents.DotNetBar.ButtonItem();
			this.PointsUpdate = new DevComponents.DotNetBar.ButtonItem();
			this.SnapEnd = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapIntersection = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapNearest = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapPerpendicular = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapCenter = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapMiddle = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapNone = new System.Windows.Forms.ToolStripMenuItem();
			this.AidOrtho = new System.Windows.Forms.ToolStripMenuItem();
			this.AidGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.AidSnap = new System.Windows.Forms.ToolStripMenuItem();
			this.AidNone = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.AidMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ViewHome = new DevComponents.DotNetBar.ButtonItem();
			this.ViewLayer = new DevComponents.DotNetBar.RibbonBar();
			this.LayerActive = new mm.ListClickComboBox();
			this.LayerContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerControlContainer1 = new mm.AdjustedControlContainerItem();
			this.LayerContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerPick = new DevComponents.DotNetBar.ButtonItem();
			this.LayerSelect = new DevComponents.DotNetBar.ButtonItem();
			this.LayerManage = new DevComponents.DotNetBar.ButtonItem();
			this.LayerHide = new DevComponents.DotNetBar.ButtonItem();
			this.LayerContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerContainer6 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerAll = new DevComponents.DotNetBar.ButtonItem();
			this.LayerContainer7 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerInvert = new DevComponents.DotNetBar.ButtonItem();
			this.LayerContainer8 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerContainer9 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerClean = new DevComponents.DotNetBar.ButtonItem();
			this.LayerContainer10 = new DevComponents.DotNetBar.ItemContainer();
			this.LayerLock = new DevComponents.DotNetBar.ButtonItem();
			this.ViewStyle = new DevComponents.DotNetBar.RibbonBar();
			this.StyleWire = new DevComponents.DotNetBar.ButtonItem();
			this.StyleShade = new DevComponents.DotNetBar.ButtonItem();
			this.StyleRender = new DevComponents.DotNetBar.ButtonItem();
			this.ViewZoom = new DevComponents.DotNetBar.RibbonBar();
			this.ZoomAll = new DevComponents.DotNetBar.ButtonItem();
			this.ZoomWindow = new DevComponents.DotNetBar.ButtonItem();
			this.ZoomPan = new DevComponents.DotNetBar.ButtonItem();
			this.ViewTools = new mm.ViewTools();
			this.ViewToolHome = new mm.ViewToolButton();
			this.ViewTool3D = new mm.ViewToolButton();
			this.ViewToolOrbit = new mm.ViewToolButton();
			this.ViewToolZoom = new mm.ViewToolButton();
			this.ViewToolZoomMenu = new mm.ViewToolButton();
			this.ViewToolPan = new mm.ViewToolButton();
			this.ViewToolSnap = new mm.ViewToolButton();
			this.ViewToolAid = new mm.ViewToolButton();
			this.ContentContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.ContentContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.ContentScaleMM = new DevComponents.DotNetBar.ButtonItem();
			this.ContentContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.ContentScaleM = new DevComponents.DotNetBar.ButtonItem();
			this.ViewContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
			this.ViewWidths = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
			this.ViewFills = new DevComponents.DotNetBar.ButtonItem();
			this.ZoomMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ViewToolZoomWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.ViewToolZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.ViewToolZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
			this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
			this.ZoomIn = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer5 = new DevComponents.DotNetBar.ItemContainer();
			this.ZoomOut = new DevComponents.DotNetBar.ButtonItem();
			this.PointInsertLL = new DevComponents.DotNetBar.ButtonItem();
			this.PointInsertPL = new DevComponents.DotNetBar.ButtonItem();
			this.PointInsertC = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer9 = new DevComponents.DotNetBar.ItemContainer();
			this.itemContainer10 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyAsPolyline = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer11 = new DevComponents.DotNetBar.ItemContainer();
			this.ModifyReverse = new DevComponents.DotNetBar.ButtonItem();
			this.PointsImportExport = new DevComponents.DotNetBar.ButtonItem();
			this.ExportIFC = new DevComponents.DotNetBar.ButtonItem();
			this.ExportIM4 = new DevComponents.DotNetBar.ButtonItem();
			this.CombineDialog = new DevComponents.DotNetBar.ButtonItem();
			this.VisualizeDialog = new DevComponents.DotNetBar.ButtonItem();
			this.PointsEureffin = new DevComponents.DotNetBar.ButtonItem();
			this.TriangulationCopy = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyExtendDistance = new DevComponents.DotNetBar.ButtonItem();
			this.ABLock = new DevComponents.DotNetBar.ButtonItem();
			this.QueryPointElevation = new DevComponents.DotNetBar.ButtonItem();
			this.PointsOrganize = new DevComponents.DotNetBar.ButtonItem();
			this.ribbonPanel1 = new DevComponents.DotNetBar.RibbonPanel();
			this.ModelSectionClip = new DevComponents.DotNetBar.RibbonBar();
			this.itemContainer12 = new DevComponents.DotNetBar.ItemContainer();
			this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
			this.SectionClipXShow = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipXReset = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipXMove = new DevComponents.DotNetBar.ButtonItem();
			this.ModelTab = new DevComponents.DotNetBar.RibbonTabItem();
			this.SectionClipXFlip = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipXRotate = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer15 = new DevComponents.DotNetBar.ItemContainer();
			this.SectionClipYShow = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipYReset = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipYMove = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipYFlip = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipYRotate = new DevComponents.DotNetBar.ButtonItem();
			this.itemContainer14 = new DevComponents.DotNetBar.ItemContainer();
			this.SectionClipZShow = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipZReset = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipZMove = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipZFlip = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipXLabel = new DevComponents.DotNetBar.LabelItem();
			this.SectionClipYLabel = new DevComponents.DotNetBar.LabelItem();
			this.SectionClipZLabel = new DevComponents.DotNetBar.LabelItem();
			this.ModelView = new DevComponents.DotNetBar.RibbonBar();
			this.ModelIfc = new DevComponents.DotNetBar.RibbonBar();
			this.IfcList = new DevComponents.DotNetBar.ButtonItem();
			this.WalkMode = new DevComponents.DotNetBar.ButtonItem();
			this.SnapSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.SnapCommon = new System.Windows.Forms.ToolStripMenuItem();
			this.SnapAll = new System.Windows.Forms.ToolStripMenuItem();
			this.GroundImport = new DevComponents.DotNetBar.RibbonBar();
			this.ImportIM4 = new DevComponents.DotNetBar.ButtonItem();
			this.FileSaveBackgroundModel = new DevComponents.DotNetBar.ButtonItem();
			this.ViewUCS = new DevComponents.DotNetBar.RibbonBar();
			this.ToggleUCS = new DevComponents.DotNetBar.ButtonItem();
			this.ModifyScaleImage = new DevComponents.DotNetBar.ButtonItem();
			this.LayerToggleEntityLock = new DevComponents.DotNetBar.ButtonItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.SnapFlat = new System.Windows.Forms.ToolStripMenuItem();
			this.PrepareOverkill = new DevComponents.DotNetBar.ButtonItem();
			this.CheckStart = new DevComponents.DotNetBar.RibbonBar();
			this.StartActions = new DevComponents.DotNetBar.ButtonItem();
			this.PointNumberPick = new DevComponents.DotNetBar.ButtonItem();
			this.PointCodePick = new DevComponents.DotNetBar.ButtonItem();
			this.RegionDrawLevels = new DevComponents.DotNetBar.ButtonItem();
			this.ContourTextLine = new DevComponents.DotNetBar.ButtonItem();
			this.FileHelp = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipY = new System.Windows.Forms.TextBox();
			this.SectionClipX = new System.Windows.Forms.TextBox();
			this.SectionClipZ = new System.Windows.Forms.TextBox();
			this.controlContainerItem3 = new DevComponents.DotNetBar.ControlContainerItem();
			this.controlContainerItem4 = new DevComponents.DotNetBar.ControlContainerItem();
			this.SectionClipZSpacer = new DevComponents.DotNetBar.LabelItem();
			this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.PointCloudImport = new DevComponents.DotNetBar.ButtonItem();
			this.PointCloudExport = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipXRotation = new System.Windows.Forms.TextBox();
			this.SectionClipYRotation = new System.Windows.Forms.TextBox();
			this.controlContainerItem6 = new DevComponents.DotNetBar.ControlContainerItem();
			this.controlContainerItem5 = new DevComponents.DotNetBar.ControlContainerItem();
			this.PointCloudColorize = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipZPick = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipXPick = new DevComponents.DotNetBar.ButtonItem();
			this.SectionClipYPick = new DevComponents.DotNetBar.ButtonItem();
			this.ModelPointcloud = new DevComponents.DotNetBar.RibbonBar();
			this.SectionClipsTrim = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionHorz = new DevComponents.DotNetBar.ButtonItem();
			this.DimensionVert = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareRandomLayerColors = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareEntityColorLayers = new DevComponents.DotNetBar.ButtonItem();
			this.PrepareColors = new DevComponents.DotNetBar.ButtonItem();
			this.PointInsertAskNumber = new DevComponents.DotNetBar.ButtonItem();
			this.PointInsertPolygonCenter = new DevComponents.DotNetBar.ButtonItem();
			this.PointsSelectSameNumbers = new DevComponents.DotNetBar.ButtonItem();
			this.Ribbon.SuspendLayout();
			this.ViewPanel.SuspendLayout();
			this.ribbonPanel1.SuspendLayout();
			this.CheckPanel.SuspendLayout();
			this.DrawPanel.SuspendLayout();
			this.FormatPanel.SuspendLayout();
			this.CalcPanel.SuspendLayout();
			this.SurveyPanel.SuspendLayout();
			this.GroundPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Ribbon
			// 
			this.Ribbon.Controls.Add(this.ViewPanel);
			this.Ribbon.Controls.Add(this.ribbonPanel1);
			this.Ribbon.Controls.Add(this.CheckPanel);
			this.Ribbon.Controls.Add(this.DrawPanel);
			this.Ribbon.Controls.Add(this.FormatPanel);
			this.Ribbon.Controls.Add(this.CalcPanel);
			this.Ribbon.Controls.Add(this.SurveyPanel);
			this.Ribbon.Controls.Add(this.GroundPanel);
			this.Ribbon.Dock = System.Windows.Forms.DockStyle.Top;
			this.Ribbon.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ViewTab,
						this.ModelTab,
						this.CheckTab,
						this.DrawTab,
						this.ModifyTab,
						this.CalcTab,
						this.SurveyTab,
						this.GroundTab,
						this.Logo});
			this.Ribbon.Location = new System.Drawing.Point(0, 0);
			this.Ribbon.Name = "Ribbon";
			this.Ribbon.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.Menu,
						this.MenuUndo,
						this.MenuRedo});
			this.Ribbon.Size = new System.Drawing.Size(1024, 154);
			this.Ribbon.TabIndex = 0;
			this.Ribbon.ExpandedChanged += new System.EventHandler(this.Ribbon_ExpandedChanged);
			// 
			// ViewPanel
			// 
			this.ViewPanel.Controls.Add(this.ViewUCS);
			this.ViewPanel.Controls.Add(this.ViewStyle);
			this.ViewPanel.Controls.Add(this.ViewZoom);
			this.ViewPanel.Controls.Add(this.ViewOrientation);
			this.ViewPanel.Controls.Add(this.ViewLayer);
			this.ViewPanel.Controls.Add(this.ViewScreen);
			this.ViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ViewPanel.Name = "ViewPanel";
			// 
			// ViewScreen
			// 
			this.ViewScreen.Dock = System.Windows.Forms.DockStyle.Left;
			this.ViewScreen.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ScreenRefresh,
						this.ScreenLayout});
			this.ViewScreen.Name = "ViewScreen";
			this.ViewScreen.Text = "ViewScreen";

			this.ScreenRefresh.Name = "ScreenRefresh";
			this.ScreenRefresh.FixedSize = new System.Drawing.Size(100, 76);
			this.ScreenRefresh.Text = "ScreenRefresh";
			this.ScreenRefresh.Click += new System.EventHandler(this.MenuClick);

			this.ScreenLayout.Name = "ScreenLayout";
			this.ScreenLayout.FixedSize = new System.Drawing.Size(100, 76);
			this.ScreenLayout.SplitButton = true;
			this.ScreenLayout.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayoutModel});
			this.ScreenLayout.Text = "ScreenLayout";
			this.ScreenLayout.Click += new System.EventHandler(this.MenuClick);

			this.LayoutModel.Name = "LayoutModel";
			this.LayoutModel.Text = "LayoutModel";
			this.LayoutModel.Click += new System.EventHandler(this.MenuClick);
			// 
			// ViewLayer
			// 
			this.ViewLayer.Controls.Add(this.LayerActive);
			this.ViewLayer.Dock = System.Windows.Forms.DockStyle.Left;
			this.ViewLayer.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerContainer1,
						this.LayerContainer7});
			this.ViewLayer.Name = "ViewLayer";
			this.ViewLayer.Text = "ViewLayer";

			this.LayerActive.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.LayerActive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LayerActive.Name = "LayerActive";
			this.LayerActive.Size = new System.Drawing.Size(160, 23);

			this.LayerContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.LayerContainer1.Name = "LayerContainer1";
			this.LayerContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerContainer2,
						this.LayerContainer3});

			this.LayerContainer2.Name = "LayerContainer2";
			this.LayerContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerControlContainer1});

			this.LayerControlContainer1.Control = this.LayerActive;
			this.LayerControlContainer1.Name = "LayerControlContainer1";

			this.LayerContainer3.Name = "LayerContainer3";
			this.LayerContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerContainer4,
						this.LayerContainer5,
						this.LayerContainer6});

			this.LayerContainer4.Name = "LayerContainer4";
			this.LayerContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerPick,
						this.LayerSelect});

			this.LayerPick.Name = "LayerPick";
			this.LayerPick.Text = "LayerPick";
			this.LayerPick.Click += new System.EventHandler(this.MenuClick);

			this.LayerSelect.Name = "LayerSelect";
			this.LayerSelect.Text = "LayerSelect";
			this.LayerSelect.Click += new System.EventHandler(this.MenuClick);

			this.LayerContainer5.Name = "LayerContainer5";
			this.LayerContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerManage});

			this.LayerManage.Name = "LayerManage";
			this.LayerManage.Text = "LayerManage";
			this.LayerManage.Click += new System.EventHandler(this.MenuClick);

			this.LayerContainer6.Name = "LayerContainer6";
			this.LayerContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerLock,
						this.LayerToggleEntityLock});

			this.LayerLock.Name = "LayerLock";
			this.LayerLock.Text = "LayerLock";
			this.LayerLock.Click += new System.EventHandler(this.MenuClick);

			this.LayerToggleEntityLock.Name = "LayerToggleEntityLock";
			this.LayerToggleEntityLock.Text = "LayerToggleEntityLock";
			this.LayerToggleEntityLock.Click += new System.EventHandler(this.MenuClick);

			this.LayerContainer7.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.LayerContainer7.Name = "LayerContainer7";
			this.LayerContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerContainer8,
						this.LayerContainer9,
						this.LayerContainer10});

			this.LayerContainer8.Name = "LayerContainer8";
			this.LayerContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerHide});

			this.LayerHide.Name = "LayerHide";
			this.LayerHide.Text = "LayerHide";
			this.LayerHide.Click += new System.EventHandler(this.MenuClick);

			this.LayerContainer9.Name = "LayerContainer9";
			this.LayerContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerAll,
						this.LayerInvert});

			this.LayerAll.Name = "LayerAll";
			this.LayerAll.Text = "LayerAll";
			this.LayerAll.Click += new System.EventHandler(this.MenuClick);

			this.LayerInvert.Name = "LayerInvert";
			this.LayerInvert.Text = "LayerInvert";
			this.LayerInvert.Click += new System.EventHandler(this.MenuClick);

			this.LayerContainer10.Name = "LayerContainer10";
			this.LayerContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LayerClean});

			this.LayerClean.Name = "LayerClean";
			this.LayerClean.Text = "LayerClean";
			this.LayerClean.Click += new System.EventHandler(this.MenuClick);
			// 
			// ViewOrientation
			// 
			this.ViewOrientation.Dock = System.Windows.Forms.DockStyle.Left;
			this.ViewOrientation.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ViewHome,
						this.ViewLook,
						this.ViewOrbit});
			this.ViewOrientation.Name = "ViewOrientation";
			this.ViewOrientation.Text = "ViewOrientation";

			this.ViewHome.Name = "ViewHome";
			this.ViewHome.Text = "ViewHome";
			this.ViewHome.Click += new System.EventHandler(this.MenuClick);

			this.ViewLook.Name = "ViewLook";
			this.ViewLook.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.LookTop,
						this.LookBottom,
						this.LookFront,
						this.LookBack,
						this.LookLeft,
						this.LookRight,
						this.LookSW,
						this.LookSE,
						this.LookNW,
						this.LookNE});
			this.ViewLook.Text = "ViewLook";

			this.LookTop.Name = "LookTop";
			this.LookTop.Text = "LookTop";
			this.LookTop.Click += new System.EventHandler(this.MenuClick);

			this.LookBottom.Name = "LookBottom";
			this.LookBottom.Text = "LookBottom";
			this.LookBottom.Click += new System.EventHandler(this.MenuClick);

			this.LookFront.Name = "LookFront";
			this.LookFront.Text = "LookFront";
			this.LookFront.Click += new System.EventHandler(this.MenuClick);

			this.LookBack.Name = "LookBack";
			this.LookBack.Text = "LookBack";
			this.LookBack.Click += new System.EventHandler(this.MenuClick);

			this.LookLeft.Name = "LookLeft";
			this.LookLeft.Text = "LookLeft";
			this.LookLeft.Click += new System.EventHandler(this.MenuClick);

			this.LookRight.Name = "LookRight";
			this.LookRight.Text = "LookRight";
			this.LookRight.Click += new System.EventHandler(this.MenuClick);

			this.LookSW.Name = "LookSW";
			this.LookSW.Text = "LookSW";
			this.LookSW.Click += new System.EventHandler(this.MenuClick);

			this.LookSE.Name = "LookSE";
			this.LookSE.Text = "LookSE";
			this.LookSE.Click += new System.EventHandler(this.MenuClick);

			this.LookNW.Name = "LookNW";
			this.LookNW.Text = "LookNW";
			this.LookNW.Click += new System.EventHandler(this.MenuClick);

			this.LookNE.Name = "LookNE";
			this.LookNE.Text = "LookNE";
			this.LookNE.Click += new System.EventHandler(this.MenuClick);

			this.ViewOrbit.Name = "ViewOrbit";
			this.ViewOrbit.Text = "ViewOrbit";
			this.ViewOrbit.Click += new System.EventHandler(this.MenuClick);
			// 
			// ViewZoom
			// 
			this.ViewZoom.Dock = System.Windows.Forms.DockStyle.Left;
			this.ViewZoom.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ZoomAll,
						this.ZoomWindow,
						this.ZoomPan,
						this.itemContainer1});
			this.ViewZoom.Name = "ViewZoom";
			this.ViewZoom.Text = "ViewZoom";

			this.ZoomAll.Name = "ZoomAll";
			this.ZoomAll.Text = "ZoomAll";
			this.ZoomAll.Click += new System.EventHandler(this.MenuClick);

			this.ZoomWindow.Name = "ZoomWindow";
			this.ZoomWindow.Text = "ZoomWindow";
			this.ZoomWindow.Click += new System.EventHandler(this.MenuClick);

			this.ZoomPan.Name = "ZoomPan";
			this.ZoomPan.Text = "ZoomPan";
			this.ZoomPan.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.itemContainer1.Name = "itemContainer1";
			this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.itemContainer4,
						this.itemContainer5});

			this.itemContainer4.Name = "itemContainer4";
			this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ZoomIn});

			this.ZoomIn.Name = "ZoomIn";
			this.ZoomIn.Text = "ZoomIn";
			this.ZoomIn.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer5.Name = "itemContainer5";
			this.itemContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ZoomOut});

			this.ZoomOut.Name = "ZoomOut";
			this.ZoomOut.Text = "ZoomOut";
			this.ZoomOut.Click += new System.EventHandler(this.MenuClick);
			// 
			// ViewStyle
			// 
			this.ViewStyle.Dock = System.Windows.Forms.DockStyle.Left;
			this.ViewStyle.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.StyleWire,
						this.StyleShade,
						this.StyleRender,
						this.ViewContainer1});
			this.ViewStyle.Name = "ViewStyle";
			this.ViewStyle.Text = "ViewStyle";

			this.StyleWire.Name = "StyleWire";
			this.StyleWire.Text = "StyleWire";
			this.StyleWire.Click += new System.EventHandler(this.MenuClick);

			this.StyleShade.Name = "StyleShade";
			this.StyleShade.Text = "StyleShade";
			this.StyleShade.Click += new System.EventHandler(this.MenuClick);

			this.StyleRender.Name = "StyleRender";
			this.StyleRender.Text = "StyleRender";
			this.StyleRender.Click += new System.EventHandler(this.MenuClick);

			this.ViewContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ViewContainer1.Name = "ViewContainer1";
			this.ViewContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.itemContainer2,
						this.itemContainer3});

			this.itemContainer2.Name = "itemContainer2";
			this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ViewWidths});

			this.ViewWidths.Name = "ViewWidths";
			this.ViewWidths.Text = "ViewWidths";
			this.ViewWidths.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer3.Name = "itemContainer3";
			this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ViewFills});

			this.ViewFills.Name = "ViewFills";
			this.ViewFills.Text = "ViewFills";
			this.ViewFills.Click += new System.EventHandler(this.MenuClick);
			// 
			// ViewUCS
			// 
			this.ViewUCS.Dock = System.Windows.Forms.DockStyle.Left;
			this.ViewUCS.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ToggleUCS});
			this.ViewUCS.Name = "ViewUCS";
			this.ViewUCS.Text = "ViewUCS";

			this.ToggleUCS.Name = "ToggleUCS";
			this.ToggleUCS.Text = "Luonto";
			this.ToggleUCS.Click += new System.EventHandler(this.MenuClick);
			// 
			// ViewTab
			// 
			this.ViewTab.Checked = true;
			this.ViewTab.Name = "ViewTab";
			this.ViewTab.Panel = this.ViewPanel;
			this.ViewTab.Text = "ViewTab";
			this.ViewTab.Click += new System.EventHandler(this.TabClick);
			// 
			// ribbonPanel1
			// 
			this.ribbonPanel1.Controls.Add(this.ModelPointcloud);
			this.ribbonPanel1.Controls.Add(this.ModelIfc);
			this.ribbonPanel1.Controls.Add(this.ModelView);
			this.ribbonPanel1.Controls.Add(this.ModelSectionClip);
			this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ribbonPanel1.Name = "ribbonPanel1";
			this.ribbonPanel1.Visible = false;
			// 
			// ModelSectionClip
			// 
			this.ModelSectionClip.Controls.Add(this.SectionClipX);
			this.ModelSectionClip.Controls.Add(this.SectionClipXRotation);
			this.ModelSectionClip.Controls.Add(this.SectionClipY);
			this.ModelSectionClip.Controls.Add(this.SectionClipYRotation);
			this.ModelSectionClip.Controls.Add(this.SectionClipZ);
			this.ModelSectionClip.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModelSectionClip.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.itemContainer12,
						this.SectionClipsTrim});
			this.ModelSectionClip.Name = "ModelSectionClip";
			this.ModelSectionClip.Text = "ModelSectionClip";

			this.SectionClipX.Name = "SectionClipX";
			this.SectionClipX.Size = new System.Drawing.Size(80, 23);
			this.SectionClipX.Tag = ""; // the shown value: an untouched box is not validated (Mono validates every box on closing)

			this.SectionClipXRotation.Name = "SectionClipXRotation";
			this.SectionClipXRotation.Size = new System.Drawing.Size(80, 23);
			this.SectionClipXRotation.Tag = "";

			this.SectionClipY.Name = "SectionClipY";
			this.SectionClipY.Size = new System.Drawing.Size(80, 23);
			this.SectionClipY.Tag = "";

			this.SectionClipYRotation.Name = "SectionClipYRotation";
			this.SectionClipYRotation.Size = new System.Drawing.Size(80, 23);
			this.SectionClipYRotation.Tag = "";

			this.SectionClipZ.Name = "SectionClipZ";
			this.SectionClipZ.Size = new System.Drawing.Size(80, 23);
			this.SectionClipZ.Tag = "";

			this.itemContainer12.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.itemContainer12.Name = "itemContainer12";
			this.itemContainer12.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.itemContainer13,
						this.itemContainer15,
						this.itemContainer14});

			this.itemContainer13.Name = "itemContainer13";
			this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.SectionClipXLabel,
						this.controlContainerItem2,
						this.SectionClipXShow,
						this.SectionClipXReset,
						this.SectionClipXMove,
						this.SectionClipXFlip,
						this.SectionClipXRotate,
						this.controlContainerItem5,
						this.SectionClipXPick});

			this.SectionClipXLabel.Name = "SectionClipXLabel";
			this.SectionClipXLabel.Text = "SectionClipXLabel";

			this.controlContainerItem2.Control = this.SectionClipX;
			this.controlContainerItem2.Name = "controlContainerItem2";

			this.SectionClipXShow.Name = "SectionClipXShow";
			this.SectionClipXShow.Text = "SectionClipXShow";
			this.SectionClipXShow.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipXReset.Name = "SectionClipXReset";
			this.SectionClipXReset.Text = "SectionClipXReset";
			this.SectionClipXReset.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipXMove.Name = "SectionClipXMove";
			this.SectionClipXMove.Text = "SectionClipXMove";
			this.SectionClipXMove.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipXFlip.Name = "SectionClipXFlip";
			this.SectionClipXFlip.Text = "SectionClipXFlip";
			this.SectionClipXFlip.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipXRotate.Name = "SectionClipXRotate";
			this.SectionClipXRotate.Text = "SectionClipXRotate";
			this.SectionClipXRotate.Click += new System.EventHandler(this.MenuClick);

			this.controlContainerItem5.Control = this.SectionClipXRotation;
			this.controlContainerItem5.Name = "controlContainerItem5";

			this.SectionClipXPick.Name = "SectionClipXPick";
			this.SectionClipXPick.Text = "SectionClipXPick";
			this.SectionClipXPick.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer15.Name = "itemContainer15";
			this.itemContainer15.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.SectionClipYLabel,
						this.controlContainerItem3,
						this.SectionClipYShow,
						this.SectionClipYReset,
						this.SectionClipYMove,
						this.SectionClipYFlip,
						this.SectionClipYRotate,
						this.controlContainerItem6,
						this.SectionClipYPick});

			this.SectionClipYLabel.Name = "SectionClipYLabel";
			this.SectionClipYLabel.Text = "SectionClipYLabel";

			this.controlContainerItem3.Control = this.SectionClipY;
			this.controlContainerItem3.Name = "controlContainerItem3";

			this.SectionClipYShow.Name = "SectionClipYShow";
			this.SectionClipYShow.Text = "SectionClipYShow";
			this.SectionClipYShow.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipYReset.Name = "SectionClipYReset";
			this.SectionClipYReset.Text = "SectionClipYReset";
			this.SectionClipYReset.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipYMove.Name = "SectionClipYMove";
			this.SectionClipYMove.Text = "SectionClipYMove";
			this.SectionClipYMove.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipYFlip.Name = "SectionClipYFlip";
			this.SectionClipYFlip.Text = "SectionClipYFlip";
			this.SectionClipYFlip.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipYRotate.Name = "SectionClipYRotate";
			this.SectionClipYRotate.Text = "SectionClipYRotate";
			this.SectionClipYRotate.Click += new System.EventHandler(this.MenuClick);

			this.controlContainerItem6.Control = this.SectionClipYRotation;
			this.controlContainerItem6.Name = "controlContainerItem6";

			this.SectionClipYPick.Name = "SectionClipYPick";
			this.SectionClipYPick.Text = "SectionClipYPick";
			this.SectionClipYPick.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer14.Name = "itemContainer14";
			this.itemContainer14.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.SectionClipZLabel,
						this.controlContainerItem4,
						this.SectionClipZShow,
						this.SectionClipZReset,
						this.SectionClipZMove,
						this.SectionClipZFlip,
						this.SectionClipZSpacer,
						this.SectionClipZPick});

			this.SectionClipZLabel.Name = "SectionClipZLabel";
			this.SectionClipZLabel.Text = "SectionClipZLabel";

			this.controlContainerItem4.Control = this.SectionClipZ;
			this.controlContainerItem4.Name = "controlContainerItem4";

			this.SectionClipZShow.Name = "SectionClipZShow";
			this.SectionClipZShow.Text = "SectionClipZShow";
			this.SectionClipZShow.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipZReset.Name = "SectionClipZReset";
			this.SectionClipZReset.Text = "SectionClipZReset";
			this.SectionClipZReset.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipZMove.Name = "SectionClipZMove";
			this.SectionClipZMove.Text = "SectionClipZMove";
			this.SectionClipZMove.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipZFlip.Name = "SectionClipZFlip";
			this.SectionClipZFlip.Text = "SectionClipZFlip";
			this.SectionClipZFlip.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipZSpacer.Name = "SectionClipZSpacer";

			this.SectionClipZPick.Name = "SectionClipZPick";
			this.SectionClipZPick.Text = "SectionClipZPick";
			this.SectionClipZPick.Click += new System.EventHandler(this.MenuClick);

			this.SectionClipsTrim.Name = "SectionClipsTrim";
			this.SectionClipsTrim.Text = "SectionClipsTrim";
			this.SectionClipsTrim.Click += new System.EventHandler(this.MenuClick);
			// 
			// ModelView
			// 
			this.ModelView.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModelView.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.WalkMode});
			this.ModelView.Name = "ModelView";
			this.ModelView.Text = "ModelView";

			this.WalkMode.Name = "WalkMode";
			this.WalkMode.Text = "WalkMode";
			this.WalkMode.Click += new System.EventHandler(this.MenuClick);
			// 
			// ModelIfc
			// 
			this.ModelIfc.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModelIfc.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.IfcList});
			this.ModelIfc.Name = "ModelIfc";
			this.ModelIfc.Text = "ModelIfc";

			this.IfcList.Name = "IfcList";
			this.IfcList.Text = "IfcList";
			this.IfcList.Click += new System.EventHandler(this.MenuClick);
			// 
			// ModelPointcloud
			// 
			this.ModelPointcloud.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModelPointcloud.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointCloudImport,
						this.PointCloudExport,
						this.PointCloudColorize});
			this.ModelPointcloud.Name = "ModelPointcloud";
			this.ModelPointcloud.Text = "ModelPointcloud";

			this.PointCloudImport.Name = "PointCloudImport";
			this.PointCloudImport.Text = "PointCloudImport";
			this.PointCloudImport.Click += new System.EventHandler(this.MenuClick);

			this.PointCloudExport.Name = "PointCloudExport";
			this.PointCloudExport.Text = "PointCloudExport";
			this.PointCloudExport.Click += new System.EventHandler(this.MenuClick);

			this.PointCloudColorize.Name = "PointCloudColorize";
			this.PointCloudColorize.Text = "PointCloudColorize";
			this.PointCloudColorize.Click += new System.EventHandler(this.MenuClick);
			// 
			// ModelTab
			// 
			this.ModelTab.Name = "ModelTab";
			this.ModelTab.Panel = this.ribbonPanel1;
			this.ModelTab.Text = "ModelTab";
			this.ModelTab.Click += new System.EventHandler(this.TabClick);
			// 
			// CheckPanel
			// 
			this.CheckPanel.Controls.Add(this.CheckPrepare);
			this.CheckPanel.Controls.Add(this.CheckText);
			this.CheckPanel.Controls.Add(this.CheckDimension);
			this.CheckPanel.Controls.Add(this.CheckAnnotate);
			this.CheckPanel.Controls.Add(this.CheckQuery);
			this.CheckPanel.Controls.Add(this.CheckContent);
			this.CheckPanel.Controls.Add(this.CheckStart);
			this.CheckPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CheckPanel.Name = "CheckPanel";
			this.CheckPanel.Visible = false;
			// 
			// CheckStart
			// 
			this.CheckStart.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckStart.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.StartActions});
			this.CheckStart.Name = "CheckStart";
			this.CheckStart.Text = "CheckStart";

			this.StartActions.Name = "StartActions";
			this.StartActions.Text = "StartActions";
			this.StartActions.Click += new System.EventHandler(this.MenuClick);
			// 
			// CheckContent
			// 
			this.CheckContent.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckContent.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ContentUnit,
						this.ContentContainer1,
						this.ContentScale});
			this.CheckContent.Name = "CheckContent";
			this.CheckContent.Text = "CheckContent";

			this.ContentUnit.Name = "ContentUnit";
			this.ContentUnit.Text = "ContentUnit";
			this.ContentUnit.Click += new System.EventHandler(this.MenuClick);

			this.ContentContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ContentContainer1.Name = "ContentContainer1";
			this.ContentContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ContentContainer2,
						this.ContentContainer3});

			this.ContentContainer2.Name = "ContentContainer2";
			this.ContentContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ContentScaleMM});

			this.ContentScaleMM.Name = "ContentScaleMM";
			this.ContentScaleMM.Text = "ContentScaleMM";
			this.ContentScaleMM.Click += new System.EventHandler(this.MenuClick);

			this.ContentContainer3.Name = "ContentContainer3";
			this.ContentContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ContentScaleM});

			this.ContentScaleM.Name = "ContentScaleM";
			this.ContentScaleM.Text = "ContentScaleM";
			this.ContentScaleM.Click += new System.EventHandler(this.MenuClick);

			this.ContentScale.Name = "ContentScale";
			this.ContentScale.Text = "ContentScale";
			this.ContentScale.Click += new System.EventHandler(this.MenuClick);
			// 
			// CheckQuery
			// 
			this.CheckQuery.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckQuery.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.QueryInfo,
						this.QueryContainer1,
						this.QueryLining});
			this.CheckQuery.Name = "CheckQuery";
			this.CheckQuery.Text = "CheckQuery";

			this.QueryInfo.Name = "QueryInfo";
			this.QueryInfo.Text = "QueryInfo";
			this.QueryInfo.Click += new System.EventHandler(this.MenuClick);

			this.QueryContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.QueryContainer1.Name = "QueryContainer1";
			this.QueryContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.QueryPosition,
						this.QueryLength,
						this.QueryArea});

			this.QueryPosition.Name = "QueryPosition";
			this.QueryPosition.Text = "QueryPosition";
			this.QueryPosition.Click += new System.EventHandler(this.MenuClick);

			this.QueryLength.Name = "QueryLength";
			this.QueryLength.Text = "QueryLength";
			this.QueryLength.Click += new System.EventHandler(this.MenuClick);

			this.QueryArea.Name = "QueryArea";
			this.QueryArea.Text = "QueryArea";
			this.QueryArea.Click += new System.EventHandler(this.MenuClick);

			this.QueryLining.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.QueryLining.Name = "QueryLining";
			this.QueryLining.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.QueryInline,
						this.QueryDimensions});

			this.QueryInline.Name = "QueryInline";
			this.QueryInline.Text = "QueryInline";
			this.QueryInline.Click += new System.EventHandler(this.MenuClick);

			this.QueryDimensions.Name = "QueryDimensions";
			this.QueryDimensions.Text = "QueryDimensions";
			this.QueryDimensions.Click += new System.EventHandler(this.MenuClick);
			// 
			// CheckAnnotate
			// 
			this.CheckAnnotate.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckAnnotate.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.AnnotateDraw});
			this.CheckAnnotate.Name = "CheckAnnotate";
			this.CheckAnnotate.Text = "CheckAnnotate";

			this.AnnotateDraw.Name = "AnnotateDraw";
			this.AnnotateDraw.Text = "AnnotateDraw";
			this.AnnotateDraw.Click += new System.EventHandler(this.MenuClick);
			// 
			// CheckDimension
			// 
			this.CheckDimension.Controls.Add(this.DimensionStyle);
			this.CheckDimension.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckDimension.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionContainer1,
						this.DimensionContainer5});
			this.CheckDimension.Name = "CheckDimension";
			this.CheckDimension.Text = "CheckDimension";

			this.DimensionStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.DimensionStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DimensionStyle.Name = "DimensionStyle";
			this.DimensionStyle.Size = new System.Drawing.Size(140, 23);

			this.DimensionContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.DimensionContainer1.Name = "DimensionContainer1";
			this.DimensionContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionContainer2,
						this.DimensionContainer3,
						this.DimensionContainer4});

			this.DimensionContainer2.Name = "DimensionContainer2";
			this.DimensionContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionAligned,
						this.DimensionHorz,
						this.DimensionVert});

			this.DimensionAligned.Name = "DimensionAligned";
			this.DimensionAligned.Text = "DimensionAligned";
			this.DimensionAligned.Click += new System.EventHandler(this.MenuClick);

			this.DimensionHorz.Name = "DimensionHorz";
			this.DimensionHorz.Text = "DimensionHorz";
			this.DimensionHorz.Click += new System.EventHandler(this.MenuClick);

			this.DimensionVert.Name = "DimensionVert";
			this.DimensionVert.Text = "DimensionVert";
			this.DimensionVert.Click += new System.EventHandler(this.MenuClick);

			this.DimensionContainer3.Name = "DimensionContainer3";
			this.DimensionContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionAngle,
						this.DimensionRadius,
						this.DimensionDiameter});

			this.DimensionAngle.Name = "DimensionAngle";
			this.DimensionAngle.Text = "DimensionAngle";
			this.DimensionAngle.Click += new System.EventHandler(this.MenuClick);

			this.DimensionRadius.Name = "DimensionRadius";
			this.DimensionRadius.Text = "DimensionRadius";
			this.DimensionRadius.Click += new System.EventHandler(this.MenuClick);

			this.DimensionDiameter.Name = "DimensionDiameter";
			this.DimensionDiameter.Text = "DimensionDiameter";
			this.DimensionDiameter.Click += new System.EventHandler(this.MenuClick);

			this.DimensionContainer4.Name = "DimensionContainer4";
			this.DimensionContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionControlContainer1});

			this.DimensionControlContainer1.Control = this.DimensionStyle;
			this.DimensionControlContainer1.Name = "DimensionControlContainer1";

			this.DimensionContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.DimensionContainer5.Name = "DimensionContainer5";
			this.DimensionContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionAuto,
						this.DimensionContainer6});

			this.DimensionAuto.Name = "DimensionAuto";
			this.DimensionAuto.Text = "DimensionAuto";
			this.DimensionAuto.Click += new System.EventHandler(this.MenuClick);

			this.DimensionContainer6.Name = "DimensionContainer6";
			this.DimensionContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.DimensionAutoContinuous,
						this.DimensionAutoContinuous2});

			this.DimensionAutoContinuous.Name = "DimensionAutoContinuous";
			this.DimensionAutoContinuous.Text = "DimensionAutoContinuous";
			this.DimensionAutoContinuous.Click += new System.EventHandler(this.MenuClick);

			this.DimensionAutoContinuous2.Name = "DimensionAutoContinuous2";
			this.DimensionAutoContinuous2.Text = "DimensionAutoContinuous2";
			this.DimensionAutoContinuous2.Click += new System.EventHandler(this.MenuClick);
			// 
			// CheckText
			// 
			this.CheckText.Controls.Add(this.TextStyle);
			this.CheckText.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckText.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TextContainer1});
			this.CheckText.Name = "CheckText";
			this.CheckText.Text = "CheckText";

			this.TextStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.TextStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TextStyle.Name = "TextStyle";
			this.TextStyle.Size = new System.Drawing.Size(140, 23);

			this.TextContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.TextContainer1.Name = "TextContainer1";
			this.TextContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TextContainer2,
						this.TextContainer3,
						this.TextContainer4});

			this.TextContainer2.Name = "TextContainer2";
			this.TextContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TextInsert,
						this.TextMultiline});

			this.TextInsert.Name = "TextInsert";
			this.TextInsert.Text = "TextInsert";
			this.TextInsert.Click += new System.EventHandler(this.MenuClick);

			this.TextMultiline.Name = "TextMultiline";
			this.TextMultiline.Text = "TextMultiline";
			this.TextMultiline.Click += new System.EventHandler(this.MenuClick);

			this.TextContainer3.Name = "TextContainer3";
			this.TextContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TextEdit,
						this.TextArrow});

			this.TextEdit.Name = "TextEdit";
			this.TextEdit.Text = "TextEdit";
			this.TextEdit.Click += new System.EventHandler(this.MenuClick);

			this.TextArrow.Name = "TextArrow";
			this.TextArrow.Text = "TextArrow";
			this.TextArrow.Click += new System.EventHandler(this.MenuClick);

			this.TextContainer4.Name = "TextContainer4";
			this.TextContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TextContainer5});

			this.TextContainer5.Name = "TextContainer5";
			this.TextContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TextControlContainer1});

			this.TextControlContainer1.Control = this.TextStyle;
			this.TextControlContainer1.Name = "TextControlContainer1";
			// 
			// CheckPrepare
			// 
			this.CheckPrepare.Dock = System.Windows.Forms.DockStyle.Left;
			this.CheckPrepare.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PrepareBlocks,
						this.PrepareOverkill,
						this.PrepareContainer1});
			this.CheckPrepare.Name = "CheckPrepare";
			this.CheckPrepare.Text = "CheckPrepare";

			this.PrepareBlocks.Name = "PrepareBlocks";
			this.PrepareBlocks.Text = "PrepareBlocks";
			this.PrepareBlocks.Click += new System.EventHandler(this.MenuClick);

			this.PrepareOverkill.Name = "PrepareOverkill";
			this.PrepareOverkill.Text = "PrepareOverkill";
			this.PrepareOverkill.Click += new System.EventHandler(this.MenuClick);

			this.PrepareContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.PrepareContainer1.Name = "PrepareContainer1";
			this.PrepareContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.itemContainer18,
						this.itemContainer19,
						this.itemContainer21});

			this.itemContainer18.Name = "itemContainer18";
			this.itemContainer18.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PrepareOrientation});

			this.PrepareOrientation.Name = "PrepareOrientation";
			this.PrepareOrientation.Text = "PrepareOrientation";
			this.PrepareOrientation.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer19.Name = "itemContainer19";
			this.itemContainer19.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PrepareFlatten});

			this.PrepareFlatten.Name = "PrepareFlatten";
			this.PrepareFlatten.Text = "PrepareFlatten";
			this.PrepareFlatten.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer21.Name = "itemContainer21";
			this.itemContainer21.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PrepareColors});

			this.PrepareColors.Name = "PrepareColors";
			this.PrepareColors.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PrepareRandomLayerColors,
						this.PrepareEntityColorLayers});
			this.PrepareColors.Text = "PrepareColors";

			this.PrepareRandomLayerColors.Name = "PrepareRandomLayerColors";
			this.PrepareRandomLayerColors.Text = "PrepareRandomLayerColors";
			this.PrepareRandomLayerColors.Click += new System.EventHandler(this.MenuClick);

			this.PrepareEntityColorLayers.Name = "PrepareEntityColorLayers";
			this.PrepareEntityColorLayers.Text = "PrepareEntityColorLayers";
			this.PrepareEntityColorLayers.Click += new System.EventHandler(this.MenuClick);
			// 
			// CheckTab
			// 
			this.CheckTab.Name = "CheckTab";
			this.CheckTab.Panel = this.CheckPanel;
			this.CheckTab.Text = "CheckTab";
			this.CheckTab.Click += new System.EventHandler(this.TabClick);
			// 
			// DrawPanel
			// 
			this.DrawPanel.Controls.Add(this.DrawModify);
			this.DrawPanel.Controls.Add(this.DrawInsert);
			this.DrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DrawPanel.Name = "DrawPanel";
			this.DrawPanel.Visible = false;
			// 
			// DrawInsert
			// 
			this.DrawInsert.Dock = System.Windows.Forms.DockStyle.Left;
			this.DrawInsert.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.InsertPoint,
						this.InsertLine,
						this.InsertPoly,
						this.InsertXLine,
						this.InsertCircleCR,
						this.InsertArcCE,
						this.InsertFill,
						this.itemContainer43});
			this.DrawInsert.Name = "DrawInsert";
			this.DrawInsert.Text = "DrawInsert";

			this.InsertPoint.Name = "InsertPoint";
			this.InsertPoint.Text = "InsertPoint";
			this.InsertPoint.Click += new System.EventHandler(this.MenuClick);

			this.InsertLine.Name = "InsertLine";
			this.InsertLine.Text = "InsertLine";
			this.InsertLine.Click += new System.EventHandler(this.MenuClick);

			this.InsertPoly.Name = "InsertPoly";
			this.InsertPoly.SplitButton = true;
			this.InsertPoly.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.InsertRect});
			this.InsertPoly.Text = "InsertPoly";
			this.InsertPoly.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.InsertRect.Name = "InsertRect";
			this.InsertRect.Text = "InsertRect";
			this.InsertRect.Click += new System.EventHandler(this.MenuClick);

			this.InsertXLine.Name = "InsertXLine";
			this.InsertXLine.SplitButton = true;
			this.InsertXLine.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.InsertXRay});
			this.InsertXLine.Text = "InsertXLine";
			this.InsertXLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.InsertXRay.Name = "InsertXRay";
			this.InsertXRay.Text = "InsertXRay";
			this.InsertXRay.Click += new System.EventHandler(this.MenuClick);

			this.InsertCircleCR.Name = "InsertCircleCR";
			this.InsertCircleCR.SplitButton = true;
			this.InsertCircleCR.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.InsertCircle2P,
						this.InsertCircle3P});
			this.InsertCircleCR.Text = "InsertCircleCR";
			this.InsertCircleCR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.InsertCircle2P.Name = "InsertCircle2P";
			this.InsertCircle2P.Text = "InsertCircle2P";
			this.InsertCircle2P.Click += new System.EventHandler(this.MenuClick);

			this.InsertCircle3P.Name = "InsertCircle3P";
			this.InsertCircle3P.Text = "InsertCircle3P";
			this.InsertCircle3P.Click += new System.EventHandler(this.MenuClick);

			this.InsertArcCE.Name = "InsertArcCE";
			this.InsertArcCE.SplitButton = true;
			this.InsertArcCE.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.InsertArc3P,
						this.InsertEllipse});
			this.InsertArcCE.Text = "InsertArcCE";
			this.InsertArcCE.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.InsertArc3P.Name = "InsertArc3P";
			this.InsertArc3P.Text = "InsertArc3P";
			this.InsertArc3P.Click += new System.EventHandler(this.MenuClick);

			this.InsertEllipse.Name = "InsertEllipse";
			this.InsertEllipse.Text = "InsertEllipse";
			this.InsertEllipse.Click += new System.EventHandler(this.MenuClick);

			this.InsertFill.Name = "InsertFill";
			this.InsertFill.Text = "InsertFill";
			this.InsertFill.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer43.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.itemContainer43.Name = "itemContainer43";
			this.itemContainer43.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.InsertImage,
						this.InsertBlock});

			this.InsertImage.Name = "InsertImage";
			this.InsertImage.Text = "InsertImage";
			this.InsertImage.Click += new System.EventHandler(this.MenuClick);

			this.InsertBlock.Name = "InsertBlock";
			this.InsertBlock.Text = "InsertBlock";
			this.InsertBlock.Click += new System.EventHandler(this.MenuClick);
			// 
			// DrawModify
			// 
			this.DrawModify.Dock = System.Windows.Forms.DockStyle.Left;
			this.DrawModify.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyMove,
						this.ModifyCopy,
						this.ModifyContainer1,
						this.ModifyBreak,
						this.ModifyJoin,
						this.ModifyContainer5,
						this.itemContainer9});
			this.DrawModify.Name = "DrawModify";
			this.DrawModify.Text = "DrawModify";

			this.ModifyMove.Name = "ModifyMove";
			this.ModifyMove.SplitButton = true;
			this.ModifyMove.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyMoveMirror});
			this.ModifyMove.Text = "ModifyMove";
			this.ModifyMove.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.ModifyMoveMirror.Name = "ModifyMoveMirror";
			this.ModifyMoveMirror.Text = "ModifyMoveMirror";
			this.ModifyMoveMirror.Click += new System.EventHandler(this.MenuClick);

			this.ModifyCopy.Name = "ModifyCopy";
			this.ModifyCopy.SplitButton = true;
			this.ModifyCopy.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyCopyMirror});
			this.ModifyCopy.Text = "ModifyCopy";
			this.ModifyCopy.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.ModifyCopyMirror.Name = "ModifyCopyMirror";
			this.ModifyCopyMirror.Text = "ModifyCopyMirror";
			this.ModifyCopyMirror.Click += new System.EventHandler(this.MenuClick);

			this.ModifyContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ModifyContainer1.Name = "ModifyContainer1";
			this.ModifyContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyContainer2,
						this.ModifyContainer3});

			this.ModifyContainer2.Name = "ModifyContainer2";
			this.ModifyContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyRotate,
						this.ModifyScale,
						this.ModifyScaleImage});

			this.ModifyRotate.Name = "ModifyRotate";
			this.ModifyRotate.Text = "ModifyRotate";
			this.ModifyRotate.Click += new System.EventHandler(this.MenuClick);

			this.ModifyScale.Name = "ModifyScale";
			this.ModifyScale.Text = "ModifyScale";
			this.ModifyScale.Click += new System.EventHandler(this.MenuClick);

			this.ModifyScaleImage.Name = "ModifyScaleImage";
			this.ModifyScaleImage.Text = "ModifyScaleImage";
			this.ModifyScaleImage.Click += new System.EventHandler(this.MenuClick);

			this.ModifyContainer3.Name = "ModifyContainer3";
			this.ModifyContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyErase,
						this.ModifyExplode});

			this.ModifyErase.Name = "ModifyErase";
			this.ModifyErase.Text = "ModifyErase";
			this.ModifyErase.Click += new System.EventHandler(this.MenuClick);

			this.ModifyExplode.Name = "ModifyExplode";
			this.ModifyExplode.Text = "ModifyExplode";
			this.ModifyExplode.Click += new System.EventHandler(this.MenuClick);

			this.ModifyBreak.Name = "ModifyBreak";
			this.ModifyBreak.SplitButton = true;
			this.ModifyBreak.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyMeasure,
						this.ModifyDivide});
			this.ModifyBreak.Text = "ModifyBreak";
			this.ModifyBreak.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.ModifyMeasure.Name = "ModifyMeasure";
			this.ModifyMeasure.Text = "ModifyMeasure";
			this.ModifyMeasure.Click += new System.EventHandler(this.MenuClick);

			this.ModifyDivide.Name = "ModifyDivide";
			this.ModifyDivide.Text = "ModifyDivide";
			this.ModifyDivide.Click += new System.EventHandler(this.MenuClick);

			this.ModifyJoin.Name = "ModifyJoin";
			this.ModifyJoin.SplitButton = true;
			this.ModifyJoin.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyFillet});
			this.ModifyJoin.Text = "ModifyJoin";
			this.ModifyJoin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuMouseUp);

			this.ModifyFillet.Name = "ModifyFillet";
			this.ModifyFillet.Text = "ModifyFillet";
			this.ModifyFillet.Click += new System.EventHandler(this.MenuClick);

			this.ModifyContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ModifyContainer5.Name = "ModifyContainer5";
			this.ModifyContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyContainer6,
						this.ModifyContainer7});

			this.ModifyContainer6.Name = "ModifyContainer6";
			this.ModifyContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyOffset,
						this.ModifyTrim,
						this.ModifyExtend});

			this.ModifyOffset.Name = "ModifyOffset";
			this.ModifyOffset.Text = "ModifyOffset";
			this.ModifyOffset.Click += new System.EventHandler(this.MenuClick);

			this.ModifyTrim.Name = "ModifyTrim";
			this.ModifyTrim.Text = "ModifyTrim";
			this.ModifyTrim.Click += new System.EventHandler(this.MenuClick);

			this.ModifyExtend.Name = "ModifyExtend";
			this.ModifyExtend.Text = "ModifyExtend";
			this.ModifyExtend.Click += new System.EventHandler(this.MenuClick);

			this.ModifyContainer7.Name = "ModifyContainer7";
			this.ModifyContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyExtendDistance,
						this.ModifyFront,
						this.ModifyBack});

			this.ModifyExtendDistance.Name = "ModifyExtendDistance";
			this.ModifyExtendDistance.Text = "ModifyExtendDistance";
			this.ModifyExtendDistance.Click += new System.EventHandler(this.MenuClick);

			this.ModifyFront.Name = "ModifyFront";
			this.ModifyFront.Text = "ModifyFront";
			this.ModifyFront.Click += new System.EventHandler(this.MenuClick);

			this.ModifyBack.Name = "ModifyBack";
			this.ModifyBack.Text = "ModifyBack";
			this.ModifyBack.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer9.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.itemContainer9.Name = "itemContainer9";
			this.itemContainer9.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.itemContainer10,
						this.itemContainer11});

			this.itemContainer10.Name = "itemContainer10";
			this.itemContainer10.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyAsPolyline});

			this.ModifyAsPolyline.Name = "ModifyAsPolyline";
			this.ModifyAsPolyline.Text = "ModifyAsPolyline";
			this.ModifyAsPolyline.Click += new System.EventHandler(this.MenuClick);

			this.itemContainer11.Name = "itemContainer11";
			this.itemContainer11.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyReverse});

			this.ModifyReverse.Name = "ModifyReverse";
			this.ModifyReverse.Text = "ModifyReverse";
			this.ModifyReverse.Click += new System.EventHandler(this.MenuClick);
			// 
			// DrawTab
			// 
			this.DrawTab.Name = "DrawTab";
			this.DrawTab.Panel = this.DrawPanel;
			this.DrawTab.Text = "DrawTab";
			this.DrawTab.Click += new System.EventHandler(this.TabClick);
			// 
			// FormatPanel
			// 
			this.FormatPanel.Controls.Add(this.ModifyFormat);
			this.FormatPanel.Controls.Add(this.ModifyClipboard);
			this.FormatPanel.Controls.Add(this.ModifySelect);
			this.FormatPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FormatPanel.Name = "FormatPanel";
			this.FormatPanel.Visible = false;
			// 
			// ModifySelect
			// 
			this.ModifySelect.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModifySelect.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.SelectAll,
						this.SelectNone,
						this.SelectFilter});
			this.ModifySelect.Name = "ModifySelect";
			this.ModifySelect.Text = "ModifySelect";

			this.SelectAll.Name = "SelectAll";
			this.SelectAll.Text = "SelectAll";
			this.SelectAll.Click += new System.EventHandler(this.MenuClick);

			this.SelectNone.Name = "SelectNone";
			this.SelectNone.Text = "SelectNone";
			this.SelectNone.Click += new System.EventHandler(this.MenuClick);

			this.SelectFilter.Name = "SelectFilter";
			this.SelectFilter.Text = "SelectFilter";
			this.SelectFilter.Click += new System.EventHandler(this.MenuClick);
			// 
			// ModifyClipboard
			// 
			this.ModifyClipboard.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModifyClipboard.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ClipboardPaste,
						this.ClipboardCut,
						this.ClipboardCopy});
			this.ModifyClipboard.Name = "ModifyClipboard";
			this.ModifyClipboard.Text = "ModifyClipboard";

			this.ClipboardPaste.Name = "ClipboardPaste";
			this.ClipboardPaste.Text = "ClipboardPaste";
			this.ClipboardPaste.Click += new System.EventHandler(this.MenuClick);

			this.ClipboardCut.Name = "ClipboardCut";
			this.ClipboardCut.Text = "ClipboardCut";
			this.ClipboardCut.Click += new System.EventHandler(this.MenuClick);

			this.ClipboardCopy.Name = "ClipboardCopy";
			this.ClipboardCopy.Text = "ClipboardCopy";
			this.ClipboardCopy.Click += new System.EventHandler(this.MenuClick);
			// 
			// ModifyFormat
			// 
			this.ModifyFormat.Controls.Add(this.FormatLine);
			this.ModifyFormat.Controls.Add(this.FormatColor);
			this.ModifyFormat.Controls.Add(this.FormatWidth);
			this.ModifyFormat.Controls.Add(this.FormatFill);
			this.ModifyFormat.Controls.Add(this.FormatScale);
			this.ModifyFormat.Controls.Add(this.FormatAngle);
			this.ModifyFormat.Controls.Add(this.FormatHeight);
			this.ModifyFormat.Controls.Add(this.FormatAlign);
			this.ModifyFormat.Dock = System.Windows.Forms.DockStyle.Left;
			this.ModifyFormat.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FormatPick,
						this.FormatReset,
						this.FormatContainer1});
			this.ModifyFormat.Name = "ModifyFormat";
			this.ModifyFormat.Text = "ModifyFormat";

			this.FormatLine.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.FormatLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormatLine.Name = "FormatLine";
			this.FormatLine.Size = new System.Drawing.Size(153, 23);

			this.FormatColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.FormatColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormatColor.Name = "FormatColor";
			this.FormatColor.Size = new System.Drawing.Size(100, 23);

			this.FormatWidth.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.FormatWidth.Name = "FormatWidth";
			this.FormatWidth.Size = new System.Drawing.Size(100, 23);

			this.FormatFill.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.FormatFill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormatFill.Name = "FormatFill";
			this.FormatFill.Size = new System.Drawing.Size(153, 23);

			this.FormatScale.Name = "FormatScale";
			this.FormatScale.Size = new System.Drawing.Size(80, 23);

			this.FormatAngle.Name = "FormatAngle";
			this.FormatAngle.Size = new System.Drawing.Size(80, 23);

			this.FormatHeight.Name = "FormatHeight";
			this.FormatHeight.Size = new System.Drawing.Size(80, 23);

			this.FormatAlign.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.FormatAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormatAlign.ImageList = this.TextAlignImages;
			this.FormatAlign.Items.AddRange(new object[] {
						"Vasen",
						"Keski",
						"Oikea"});
			this.FormatAlign.Name = "FormatAlign";
			this.FormatAlign.Size = new System.Drawing.Size(100, 23);

			this.FormatPick.Name = "FormatPick";
			this.FormatPick.Text = "FormatPick";
			this.FormatPick.Click += new System.EventHandler(this.MenuClick);

			this.FormatReset.Name = "FormatReset";
			this.FormatReset.Text = "FormatReset";
			this.FormatReset.Click += new System.EventHandler(this.MenuClick);

			this.FormatContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.FormatContainer1.Name = "FormatContainer1";
			this.FormatContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FormatContainer2,
						this.FormatContainer3,
						this.FormatContainer5});

			this.FormatContainer2.Name = "FormatContainer2";
			this.FormatContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FormatLineLabel,
						this.FormatLineContainer,
						this.FormatColorLabel,
						this.FormatColorContainer,
						this.FormatWidthLabel,
						this.FormatWidthContainer});

			this.FormatLineLabel.Name = "FormatLineLabel";
			this.FormatLineLabel.Text = "FormatLineLabel";

			this.FormatLineContainer.Control = this.FormatLine;
			this.FormatLineContainer.Name = "FormatLineContainer";

			this.FormatColorLabel.Name = "FormatColorLabel";
			this.FormatColorLabel.Text = "FormatColorLabel";

			this.FormatColorContainer.Control = this.FormatColor;
			this.FormatColorContainer.Name = "FormatColorContainer";

			this.FormatWidthLabel.Name = "FormatWidthLabel";
			this.FormatWidthLabel.Text = "FormatWidthLabel";

			this.FormatWidthContainer.Control = this.FormatWidth;
			this.FormatWidthContainer.Name = "FormatWidthContainer";

			this.FormatContainer3.Name = "FormatContainer3";
			this.FormatContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FormatFillLabel,
						this.FormatFillContainer,
						this.FormatScaleLabel,
						this.FormatScaleContainer,
						this.FormatAngleLabel,
						this.FormatAngleContainer});

			this.FormatFillLabel.Name = "FormatFillLabel";
			this.FormatFillLabel.Text = "FormatFillLabel";

			this.FormatFillContainer.Control = this.FormatFill;
			this.FormatFillContainer.Name = "FormatFillContainer";

			this.FormatScaleLabel.Name = "FormatScaleLabel";
			this.FormatScaleLabel.Text = "FormatScaleLabel";

			this.FormatScaleContainer.Control = this.FormatScale;
			this.FormatScaleContainer.Name = "FormatScaleContainer";

			this.FormatAngleLabel.Name = "FormatAngleLabel";
			this.FormatAngleLabel.Text = "FormatAngleLabel";

			this.FormatAngleContainer.Control = this.FormatAngle;
			this.FormatAngleContainer.Name = "FormatAngleContainer";

			this.FormatContainer5.Name = "FormatContainer5";
			this.FormatContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FormatShapeLabel,
						this.FormatContainer4,
						this.FormatHeightLabel,
						this.FormatHeightContainer,
						this.FormatAlignLabel,
						this.FormatAlignContainer});

			this.FormatShapeLabel.Name = "FormatShapeLabel";
			this.FormatShapeLabel.Text = "FormatShapeLabel";

			this.FormatContainer4.Name = "FormatContainer4";
			this.FormatContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FormatClose,
						this.FormatSpline});

			this.FormatClose.Name = "FormatClose";
			this.FormatClose.Text = "FormatClose";

			this.FormatSpline.Name = "FormatSpline";
			this.FormatSpline.Text = "FormatSpline";

			this.FormatHeightLabel.Name = "FormatHeightLabel";
			this.FormatHeightLabel.Text = "FormatHeightLabel";

			this.FormatHeightContainer.Control = this.FormatHeight;
			this.FormatHeightContainer.Name = "FormatHeightContainer";

			this.FormatAlignLabel.Name = "FormatAlignLabel";
			this.FormatAlignLabel.Text = "FormatAlignLabel";

			this.FormatAlignContainer.Control = this.FormatAlign;
			this.FormatAlignContainer.Name = "FormatAlignContainer";
			// 
			// ModifyTab
			// 
			this.ModifyTab.Name = "ModifyTab";
			this.ModifyTab.Panel = this.FormatPanel;
			this.ModifyTab.Text = "ModifyTab";
			this.ModifyTab.Click += new System.EventHandler(this.TabClick);
			// 
			// CalcPanel
			// 
			this.CalcPanel.Controls.Add(this.CalcMarking);
			this.CalcPanel.Controls.Add(this.CalcResult);
			this.CalcPanel.Controls.Add(this.CalcCategory);
			this.CalcPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CalcPanel.Name = "CalcPanel";
			this.CalcPanel.Visible = false;
			// 
			// CalcCategory
			// 
			this.CalcCategory.Controls.Add(this.CategoryList);
			this.CalcCategory.Dock = System.Windows.Forms.DockStyle.Left;
			this.CalcCategory.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.CategoryContainer1});
			this.CalcCategory.Name = "CalcCategory";
			this.CalcCategory.Text = "CalcCategory";

			this.CategoryList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CategoryList.Name = "CategoryList";
			this.CategoryList.Size = new System.Drawing.Size(160, 23);

			this.CategoryContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.CategoryContainer1.Name = "CategoryContainer1";
			this.CategoryContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.CategoryContainer2,
						this.CategoryContainer4});

			this.CategoryContainer2.Name = "CategoryContainer2";
			this.CategoryContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.CategoryControlContainer1});

			this.CategoryControlContainer1.Name = "CategoryControlContainer1";
			this.CategoryControlContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.CategoryContainer3});

			this.CategoryContainer3.Control = this.CategoryList;
			this.CategoryContainer3.Name = "CategoryContainer3";

			this.CategoryContainer4.Name = "CategoryContainer4";
			this.CategoryContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.CategoryInclude,
						this.CategoryReport});

			this.CategoryInclude.Name = "CategoryInclude";
			this.CategoryInclude.Text = "CategoryInclude";

			this.CategoryReport.Name = "CategoryReport";
			this.CategoryReport.Text = "CategoryReport";
			this.CategoryReport.Click += new System.EventHandler(this.MenuClick);
			// 
			// CalcResult
			// 
			this.CalcResult.Controls.Add(this.ResultCount);
			this.CalcResult.Controls.Add(this.ResultElevation);
			this.CalcResult.Controls.Add(this.ResultHeight);
			this.CalcResult.Controls.Add(this.ResultLength);
			this.CalcResult.Controls.Add(this.ResultWall);
			this.CalcResult.Controls.Add(this.ResultArea);
			this.CalcResult.Controls.Add(this.ResultVolume);
			this.CalcResult.Dock = System.Windows.Forms.DockStyle.Left;
			this.CalcResult.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ResultPick,
						this.ResultsContainer1});
			this.CalcResult.Name = "CalcResult";
			this.CalcResult.Text = "CalcResult";

			this.ResultCount.Name = "ResultCount";
			this.ResultCount.Size = new System.Drawing.Size(80, 23);

			this.ResultElevation.Name = "ResultElevation";
			this.ResultElevation.Size = new System.Drawing.Size(80, 23);

			this.ResultHeight.Name = "ResultHeight";
			this.ResultHeight.Size = new System.Drawing.Size(80, 23);

			this.ResultLength.Name = "ResultLength";
			this.ResultLength.Size = new System.Drawing.Size(80, 23);

			this.ResultWall.Name = "ResultWall";
			this.ResultWall.Size = new System.Drawing.Size(80, 23);

			this.ResultArea.Name = "ResultArea";
			this.ResultArea.Size = new System.Drawing.Size(80, 23);

			this.ResultVolume.Name = "ResultVolume";
			this.ResultVolume.Size = new System.Drawing.Size(80, 23);

			this.ResultPick.Name = "ResultPick";
			this.ResultPick.Text = "ResultPick";
			this.ResultPick.Click += new System.EventHandler(this.MenuClick);

			this.ResultsContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.ResultsContainer1.Name = "ResultsContainer1";
			this.ResultsContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ResultsContainer2,
						this.ResultContainer3,
						this.ResultsContainer4});

			this.ResultsContainer2.Name = "ResultsContainer2";
			this.ResultsContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ResultCountLabel,
						this.ResultCountContainer,
						this.ResultCountPlus,
						this.ResultCountMinus,
						this.ResultCountNone,
						this.ResultElevationLabel,
						this.ResultElevationContainer,
						this.ResultHeightContainer});

			this.ResultCountLabel.Name = "ResultCountLabel";
			this.ResultCountLabel.Text = "ResultCountLabel";

			this.ResultCountContainer.Control = this.ResultCount;
			this.ResultCountContainer.Name = "ResultCountContainer";

			this.ResultCountPlus.Name = "ResultCountPlus";
			this.ResultCountPlus.Text = "ResultCountPlus";

			this.ResultCountMinus.Name = "ResultCountMinus";
			this.ResultCountMinus.Text = "ResultCountMinus";

			this.ResultCountNone.Name = "ResultCountNone";
			this.ResultCountNone.Text = "ResultCountNone";

			this.ResultElevationLabel.Name = "ResultElevationLabel";
			this.ResultElevationLabel.Text = "ResultElevationLabel";

			this.ResultElevationContainer.Control = this.ResultElevation;
			this.ResultElevationContainer.Name = "ResultElevationContainer";

			this.ResultHeightContainer.Control = this.ResultHeight;
			this.ResultHeightContainer.Name = "ResultHeightContainer";

			this.ResultContainer3.Name = "ResultContainer3";
			this.ResultContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ResultLengthLabel,
						this.ResultLengthContainer,
						this.ResultLengthPlus,
						this.ResultLengthMinus,
						this.ResultLengthNone,
						this.ResultWallLabel,
						this.ResultWallContainer,
						this.ResultWallPlus,
						this.ResultWallMinus,
						this.ResultWallNone});

			this.ResultLengthLabel.Name = "ResultLengthLabel";
			this.ResultLengthLabel.Text = "ResultLengthLabel";

			this.ResultLengthContainer.Control = this.ResultLength;
			this.ResultLengthContainer.Name = "ResultLengthContainer";

			this.ResultLengthPlus.Name = "ResultLengthPlus";
			this.ResultLengthPlus.Text = "ResultLengthPlus";

			this.ResultLengthMinus.Name = "ResultLengthMinus";
			this.ResultLengthMinus.Text = "ResultLengthMinus";

			this.ResultLengthNone.Name = "ResultLengthNone";
			this.ResultLengthNone.Text = "ResultLengthNone";

			this.ResultWallLabel.Name = "ResultWallLabel";
			this.ResultWallLabel.Text = "ResultWallLabel";

			this.ResultWallContainer.Control = this.ResultWall;
			this.ResultWallContainer.Name = "ResultWallContainer";

			this.ResultWallPlus.Name = "ResultWallPlus";
			this.ResultWallPlus.Text = "ResultWallPlus";

			this.ResultWallMinus.Name = "ResultWallMinus";
			this.ResultWallMinus.Text = "ResultWallMinus";

			this.ResultWallNone.Name = "ResultWallNone";
			this.ResultWallNone.Text = "ResultWallNone";

			this.ResultsContainer4.Name = "ResultsContainer4";
			this.ResultsContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ResultAreaLabel,
						this.ResultAreaContainer,
						this.ResultAreaPlus,
						this.ResultAreaMinus,
						this.ResultAreaNone,
						this.ResultVolumeLabel,
						this.ResultVolumeContainer,
						this.ResultVolumePlus,
						this.ResultVolumeMinus,
						this.ResultVolumeNone});

			this.ResultAreaLabel.Name = "ResultAreaLabel";
			this.ResultAreaLabel.Text = "ResultAreaLabel";

			this.ResultAreaContainer.Control = this.ResultArea;
			this.ResultAreaContainer.Name = "ResultAreaContainer";

			this.ResultAreaPlus.Name = "ResultAreaPlus";
			this.ResultAreaPlus.Text = "ResultAreaPlus";

			this.ResultAreaMinus.Name = "ResultAreaMinus";
			this.ResultAreaMinus.Text = "ResultAreaMinus";

			this.ResultAreaNone.Name = "ResultAreaNone";
			this.ResultAreaNone.Text = "ResultAreaNone";

			this.ResultVolumeLabel.Name = "ResultVolumeLabel";
			this.ResultVolumeLabel.Text = "ResultVolumeLabel";

			this.ResultVolumeContainer.Control = this.ResultVolume;
			this.ResultVolumeContainer.Name = "ResultVolumeContainer";

			this.ResultVolumePlus.Name = "ResultVolumePlus";
			this.ResultVolumePlus.Text = "ResultVolumePlus";

			this.ResultVolumeMinus.Name = "ResultVolumeMinus";
			this.ResultVolumeMinus.Text = "ResultVolumeMinus";

			this.ResultVolumeNone.Name = "ResultVolumeNone";
			this.ResultVolumeNone.Text = "ResultVolumeNone";
			// 
			// CalcMarking
			// 
			this.CalcMarking.Dock = System.Windows.Forms.DockStyle.Left;
			this.CalcMarking.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.MarkCount,
						this.MarkLine,
						this.MarkArea,
						this.MarkWall,
						this.MarkContinuous});
			this.CalcMarking.Name = "CalcMarking";
			this.CalcMarking.Text = "CalcMarking";

			this.MarkCount.Name = "MarkCount";
			this.MarkCount.Text = "MarkCount";
			this.MarkCount.Click += new System.EventHandler(this.MenuClick);

			this.MarkLine.Name = "MarkLine";
			this.MarkLine.Text = "MarkLine";
			this.MarkLine.Click += new System.EventHandler(this.MenuClick);

			this.MarkArea.Name = "MarkArea";
			this.MarkArea.Text = "MarkArea";
			this.MarkArea.Click += new System.EventHandler(this.MenuClick);

			this.MarkWall.Name = "MarkWall";
			this.MarkWall.Text = "MarkWall";
			this.MarkWall.Click += new System.EventHandler(this.MenuClick);

			this.MarkContinuous.Name = "MarkContinuous";
			this.MarkContinuous.Text = "MarkContinuous";
			this.MarkContinuous.Click += new System.EventHandler(this.MenuClick);
			// 
			// CalcTab
			// 
			this.CalcTab.Name = "CalcTab";
			this.CalcTab.Panel = this.CalcPanel;
			this.CalcTab.Text = "CalcTab";
			this.CalcTab.Click += new System.EventHandler(this.TabClick);
			// 
			// SurveyPanel
			// 
			this.SurveyPanel.Controls.Add(this.SurveySensor);
			this.SurveyPanel.Controls.Add(this.SurveyPoint);
			this.SurveyPanel.Controls.Add(this.SurveyPoints);
			this.SurveyPanel.Controls.Add(this.SurveyPrepare);
			this.SurveyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SurveyPanel.Name = "SurveyPanel";
			this.SurveyPanel.Visible = false;
			// 
			// SurveyPrepare
			// 
			this.SurveyPrepare.Dock = System.Windows.Forms.DockStyle.Left;
			this.SurveyPrepare.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PrepareCheck,
						this.PrepareHelmert,
						this.PrepareHelmert3d});
			this.SurveyPrepare.Name = "SurveyPrepare";
			this.SurveyPrepare.Text = "SurveyPrepare";

			this.PrepareCheck.Name = "PrepareCheck";
			this.PrepareCheck.Text = "PrepareCheck";
			this.PrepareCheck.Click += new System.EventHandler(this.MenuClick);

			this.PrepareHelmert.Name = "PrepareHelmert";
			this.PrepareHelmert.Text = "PrepareHelmert";
			this.PrepareHelmert.Click += new System.EventHandler(this.MenuClick);

			this.PrepareHelmert3d.Name = "PrepareHelmert3d";
			this.PrepareHelmert3d.Text = "PrepareHelmert3d";
			this.PrepareHelmert3d.Click += new System.EventHandler(this.MenuClick);
			// 
			// SurveyPoints
			// 
			this.SurveyPoints.Dock = System.Windows.Forms.DockStyle.Left;
			this.SurveyPoints.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointsSelectAll,
						this.PointsSelect,
						this.PointsSelectArea,
						this.PointsSelectSameNumbers,
						this.PointsImport,
						this.PointsExport,
						this.PointsImportExport,
						this.PointsControl,
						this.PointsList,
						this.PointsLeveling,
						this.PointsUpdate,
						this.PointsEureffin,
						this.PointsOrganize});
			this.SurveyPoints.Name = "SurveyPoints";
			this.SurveyPoints.Text = "SurveyPoints";

			this.PointsSelectAll.Name = "PointsSelectAll";
			this.PointsSelectAll.Text = "PointsSelectAll";
			this.PointsSelectAll.Click += new System.EventHandler(this.MenuClick);

			this.PointsSelect.Name = "PointsSelect";
			this.PointsSelect.Text = "PointsSelect";
			this.PointsSelect.Click += new System.EventHandler(this.MenuClick);

			this.PointsSelectArea.Name = "PointsSelectArea";
			this.PointsSelectArea.Text = "PointsSelectArea";
			this.PointsSelectArea.Click += new System.EventHandler(this.MenuClick);

			this.PointsSelectSameNumbers.Name = "PointsSelectSameNumbers";
			this.PointsSelectSameNumbers.Text = "PointsSelectSameNumbers";
			this.PointsSelectSameNumbers.Click += new System.EventHandler(this.MenuClick);

			this.PointsImport.Name = "PointsImport";
			this.PointsImport.Text = "PointsImport";
			this.PointsImport.Click += new System.EventHandler(this.MenuClick);

			this.PointsExport.Name = "PointsExport";
			this.PointsExport.Text = "PointsExport";
			this.PointsExport.Click += new System.EventHandler(this.MenuClick);

			this.PointsImportExport.Name = "PointsImportExport";
			this.PointsImportExport.Text = "PointsImportExport";
			this.PointsImportExport.Click += new System.EventHandler(this.MenuClick);

			this.PointsControl.Name = "PointsControl";
			this.PointsControl.Text = "PointsControl";
			this.PointsControl.Click += new System.EventHandler(this.MenuClick);

			this.PointsList.Name = "PointsList";
			this.PointsList.Text = "PointsList";
			this.PointsList.Click += new System.EventHandler(this.MenuClick);

			this.PointsLeveling.Name = "PointsLeveling";
			this.PointsLeveling.Text = "PointsLeveling";
			this.PointsLeveling.Click += new System.EventHandler(this.MenuClick);

			this.PointsUpdate.Name = "PointsUpdate";
			this.PointsUpdate.Text = "PointsUpdate";
			this.PointsUpdate.Click += new System.EventHandler(this.MenuClick);

			this.PointsEureffin.Name = "PointsEureffin";
			this.PointsEureffin.Text = "PointsEureffin";
			this.PointsEureffin.Click += new System.EventHandler(this.MenuClick);

			this.PointsOrganize.Name = "PointsOrganize";
			this.PointsOrganize.Text = "PointsOrganize";
			this.PointsOrganize.Click += new System.EventHandler(this.MenuClick);
			// 
			// SurveyPoint
			// 
			this.SurveyPoint.Controls.Add(this.PointNumber);
			this.SurveyPoint.Controls.Add(this.PointStep);
			this.SurveyPoint.Controls.Add(this.PointCode);
			this.SurveyPoint.Controls.Add(this.PointSymbol);
			this.SurveyPoint.Controls.Add(this.PointSize);
			this.SurveyPoint.Controls.Add(this.PointN);
			this.SurveyPoint.Controls.Add(this.PointNOff);
			this.SurveyPoint.Controls.Add(this.PointE);
			this.SurveyPoint.Controls.Add(this.PointEOff);
			this.SurveyPoint.Controls.Add(this.PointZ);
			this.SurveyPoint.Controls.Add(this.PointZOff);
			this.SurveyPoint.Dock = System.Windows.Forms.DockStyle.Left;
			this.SurveyPoint.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointInsert,
						this.PointAuto,
						this.PointInsertLL,
						this.PointInsertPL,
						this.PointInsertC,
						this.PointInsertAskNumber,
						this.PointInsertPolygonCenter,
						this.PointContainer1,
						this.PointContainer5,
						this.NEZLock,
						this.ABLock});
			this.SurveyPoint.Name = "SurveyPoint";
			this.SurveyPoint.Text = "SurveyPoint";

			this.PointNumber.Name = "PointNumber";
			this.PointNumber.Size = new System.Drawing.Size(96, 23);

			this.PointStep.Name = "PointStep";
			this.PointStep.Size = new System.Drawing.Size(80, 23);

			this.PointCode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.PointCode.Name = "PointCode";
			this.PointCode.Size = new System.Drawing.Size(100, 23);

			this.PointSymbol.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.PointSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PointSymbol.ImageList = this.PointSymbolImages;
			this.PointSymbol.Name = "PointSymbol";
			this.PointSymbol.Size = new System.Drawing.Size(100, 23);

			this.PointSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.PointSize.Name = "PointSize";
			this.PointSize.Size = new System.Drawing.Size(60, 23);

			this.PointN.Name = "PointN";
			this.PointN.Size = new System.Drawing.Size(80, 23);

			this.PointNOff.Name = "PointNOff";
			this.PointNOff.Size = new System.Drawing.Size(80, 23);

			this.PointE.Name = "PointE";
			this.PointE.Size = new System.Drawing.Size(80, 23);

			this.PointEOff.Name = "PointEOff";
			this.PointEOff.Size = new System.Drawing.Size(80, 23);

			this.PointZ.Name = "PointZ";
			this.PointZ.Size = new System.Drawing.Size(80, 23);

			this.PointZOff.Name = "PointZOff";
			this.PointZOff.Size = new System.Drawing.Size(80, 23);

			this.PointInsert.Name = "PointInsert";
			this.PointInsert.Text = "PointInsert";
			this.PointInsert.Click += new System.EventHandler(this.MenuClick);

			this.PointAuto.Name = "PointAuto";
			this.PointAuto.Text = "PointAuto";
			this.PointAuto.Click += new System.EventHandler(this.MenuClick);

			this.PointInsertLL.Name = "PointInsertLL";
			this.PointInsertLL.Text = "PointInsertLL";
			this.PointInsertLL.Click += new System.EventHandler(this.MenuClick);

			this.PointInsertPL.Name = "PointInsertPL";
			this.PointInsertPL.Text = "PointInsertPL";
			this.PointInsertPL.Click += new System.EventHandler(this.MenuClick);

			this.PointInsertC.Name = "PointInsertC";
			this.PointInsertC.Text = "PointInsertC";
			this.PointInsertC.Click += new System.EventHandler(this.MenuClick);

			this.PointInsertAskNumber.Name = "PointInsertAskNumber";
			this.PointInsertAskNumber.Text = "PointInsertAskNumber";
			this.PointInsertAskNumber.Click += new System.EventHandler(this.MenuClick);

			this.PointInsertPolygonCenter.Name = "PointInsertPolygonCenter";
			this.PointInsertPolygonCenter.Text = "PointInsertPolygonCenter";
			this.PointInsertPolygonCenter.Click += new System.EventHandler(this.MenuClick);

			this.PointContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.PointContainer1.Name = "PointContainer1";
			this.PointContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointContainer2,
						this.PointContainer3,
						this.PointContainer4});

			this.PointContainer2.Name = "PointContainer2";
			this.PointContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointNumberLabel,
						this.PointNumberContainer,
						this.PointNumberPick,
						this.NumberShow,
						this.PointStepLabel,
						this.PointStepContainer});

			this.PointNumberLabel.Name = "PointNumberLabel";
			this.PointNumberLabel.Text = "PointNumberLabel";

			this.PointNumberContainer.Control = this.PointNumber;
			this.PointNumberContainer.Name = "PointNumberContainer";

			this.PointNumberPick.Name = "PointNumberPick";
			this.PointNumberPick.Text = "PointNumberPick";
			this.PointNumberPick.Click += new System.EventHandler(this.MenuClick);

			this.NumberShow.Name = "NumberShow";
			this.NumberShow.Text = "NumberShow";
			this.NumberShow.Click += new System.EventHandler(this.MenuClick);

			this.PointStepLabel.Name = "PointStepLabel";
			this.PointStepLabel.Text = "PointStepLabel";

			this.PointStepContainer.Control = this.PointStep;
			this.PointStepContainer.Name = "PointStepContainer";

			this.PointContainer3.Name = "PointContainer3";
			this.PointContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointCodeLabel,
						this.PointCodeContainer,
						this.PointCodePick,
						this.CodeShow});

			this.PointCodeLabel.Name = "PointCodeLabel";
			this.PointCodeLabel.Text = "PointCodeLabel";

			this.PointCodeContainer.Control = this.PointCode;
			this.PointCodeContainer.Name = "PointCodeContainer";

			this.PointCodePick.Name = "PointCodePick";
			this.PointCodePick.Text = "PointCodePick";
			this.PointCodePick.Click += new System.EventHandler(this.MenuClick);

			this.CodeShow.Name = "CodeShow";
			this.CodeShow.Text = "CodeShow";
			this.CodeShow.Click += new System.EventHandler(this.MenuClick);

			this.PointContainer4.Name = "PointContainer4";
			this.PointContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointSymbolLabel,
						this.PointSymbolContainer,
						this.PointSizeLabel,
						this.PointSizeContainer});

			this.PointSymbolLabel.Name = "PointSymbolLabel";
			this.PointSymbolLabel.Text = "PointSymbolLabel";

			this.PointSymbolContainer.Control = this.PointSymbol;
			this.PointSymbolContainer.Name = "PointSymbolContainer";

			this.PointSizeLabel.Name = "PointSizeLabel";
			this.PointSizeLabel.Text = "PointSizeLabel";

			this.PointSizeContainer.Control = this.PointSize;
			this.PointSizeContainer.Name = "PointSizeContainer";

			this.PointContainer5.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
			this.PointContainer5.Name = "PointContainer5";
			this.PointContainer5.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointContainer6,
						this.PointContainer7,
						this.PointContainer8});

			this.PointContainer6.Name = "PointContainer6";
			this.PointContainer6.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointNLabel,
						this.PointNContainer,
						this.PointNOffLabel,
						this.PointNOffContainer,
						this.NShow});

			this.PointNLabel.Name = "PointNLabel";
			this.PointNLabel.Text = "PointNLabel";

			this.PointNContainer.Control = this.PointN;
			this.PointNContainer.Name = "PointNContainer";

			this.PointNOffLabel.Name = "PointNOffLabel";
			this.PointNOffLabel.Text = "PointNOffLabel";

			this.PointNOffContainer.Control = this.PointNOff;
			this.PointNOffContainer.Name = "PointNOffContainer";

			this.NShow.Name = "NShow";
			this.NShow.Text = "NShow";
			this.NShow.Click += new System.EventHandler(this.MenuClick);

			this.PointContainer7.Name = "PointContainer7";
			this.PointContainer7.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointELabel,
						this.PointEContainer,
						this.PointEOffLabel,
						this.PointEOffContainer,
						this.EShow});

			this.PointELabel.Name = "PointELabel";
			this.PointELabel.Text = "PointELabel";

			this.PointEContainer.Control = this.PointE;
			this.PointEContainer.Name = "PointEContainer";

			this.PointEOffLabel.Name = "PointEOffLabel";
			this.PointEOffLabel.Text = "PointEOffLabel";

			this.PointEOffContainer.Control = this.PointEOff;
			this.PointEOffContainer.Name = "PointEOffContainer";

			this.EShow.Name = "EShow";
			this.EShow.Text = "EShow";
			this.EShow.Click += new System.EventHandler(this.MenuClick);

			this.PointContainer8.Name = "PointContainer8";
			this.PointContainer8.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.PointZLabel,
						this.PointZContainer,
						this.PointZOffLabel,
						this.PointZOffContainer,
						this.ZShow,
						this.ZLock});

			this.PointZLabel.Name = "PointZLabel";
			this.PointZLabel.Text = "PointZLabel";

			this.PointZContainer.Control = this.PointZ;
			this.PointZContainer.Name = "PointZContainer";

			this.PointZOffLabel.Name = "PointZOffLabel";
			this.PointZOffLabel.Text = "PointZOffLabel";

			this.PointZOffContainer.Control = this.PointZOff;
			this.PointZOffContainer.Name = "PointZOffContainer";

			this.ZShow.Name = "ZShow";
			this.ZShow.Text = "ZShow";
			this.ZShow.Click += new System.EventHandler(this.MenuClick);

			this.ZLock.Name = "ZLock";
			this.ZLock.Text = "ZLock";
			this.ZLock.Click += new System.EventHandler(this.MenuClick);

			this.NEZLock.Name = "NEZLock";
			this.NEZLock.Text = "NEZLock";
			this.NEZLock.Click += new System.EventHandler(this.MenuClick);

			this.ABLock.Name = "ABLock";
			this.ABLock.Text = "ABLock";
			this.ABLock.Click += new System.EventHandler(this.MenuClick);
			// 
			// SurveySensor
			// 
			this.SurveySensor.Dock = System.Windows.Forms.DockStyle.Left;
			this.SurveySensor.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.Sensor});
			this.SurveySensor.Name = "SurveySensor";
			this.SurveySensor.Text = "SurveySensor";

			this.Sensor.Name = "Sensor";
			this.Sensor.Text = "Sensor";
			this.Sensor.Click += new System.EventHandler(this.MenuClick);
			// 
			// SurveyTab
			// 
			this.SurveyTab.Name = "SurveyTab";
			this.SurveyTab.Panel = this.SurveyPanel;
			this.SurveyTab.Text = "SurveyTab";
			// 
			// GroundPanel
			// 
			this.GroundPanel.Controls.Add(this.GroundExport);
			this.GroundPanel.Controls.Add(this.GroundModify);
			this.GroundPanel.Controls.Add(this.GroundRegion);
			this.GroundPanel.Controls.Add(this.GroundTriangles);
			this.GroundPanel.Controls.Add(this.GroundTriangulate);
			this.GroundPanel.Controls.Add(this.GroundImport);
			this.GroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.GroundPanel.Name = "GroundPanel";
			this.GroundPanel.Visible = false;
			// 
			// GroundImport
			// 
			this.GroundImport.Dock = System.Windows.Forms.DockStyle.Left;
			this.GroundImport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ImportIM4});
			this.GroundImport.Name = "GroundImport";
			this.GroundImport.Text = "GroundImport";

			this.ImportIM4.Name = "ImportIM4";
			this.ImportIM4.Text = "ImportIM4";
			this.ImportIM4.Click += new System.EventHandler(this.MenuClick);
			// 
			// GroundTriangulate
			// 
			this.GroundTriangulate.Dock = System.Windows.Forms.DockStyle.Left;
			this.GroundTriangulate.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TriangulatePoints,
						this.TriangulatePoly,
						this.TriangulateConstraint,
						this.TriangulateUnion,
						this.TriangulateBoundary});
			this.GroundTriangulate.Name = "GroundTriangulate";
			this.GroundTriangulate.Text = "GroundTriangulate";

			this.TriangulatePoints.Name = "TriangulatePoints";
			this.TriangulatePoints.Text = "TriangulatePoints";
			this.TriangulatePoints.Click += new System.EventHandler(this.MenuClick);

			this.TriangulatePoly.Name = "TriangulatePoly";
			this.TriangulatePoly.Text = "TriangulatePoly";
			this.TriangulatePoly.Click += new System.EventHandler(this.MenuClick);

			this.TriangulateConstraint.Name = "TriangulateConstraint";
			this.TriangulateConstraint.Text = "TriangulateConstraint";
			this.TriangulateConstraint.Click += new System.EventHandler(this.MenuClick);

			this.TriangulateUnion.Name = "TriangulateUnion";
			this.TriangulateUnion.Text = "TriangulateUnion";
			this.TriangulateUnion.Click += new System.EventHandler(this.MenuClick);

			this.TriangulateBoundary.Name = "TriangulateBoundary";
			this.TriangulateBoundary.Text = "TriangulateBoundary";
			this.TriangulateBoundary.Click += new System.EventHandler(this.MenuClick);
			// 
			// GroundTriangles
			// 
			this.GroundTriangles.Dock = System.Windows.Forms.DockStyle.Left;
			this.GroundTriangles.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.TrianglesRemove,
						this.TrianglesAdd,
						this.TrianglesSwap,
						this.TriangulationCopy,
						this.CombineDialog,
						this.VisualizeDialog,
						this.QueryPointElevation});
			this.GroundTriangles.Name = "GroundTriangles";
			this.GroundTriangles.Text = "GroundTriangles";

			this.TrianglesRemove.Name = "TrianglesRemove";
			this.TrianglesRemove.Text = "TrianglesRemove";
			this.TrianglesRemove.Click += new System.EventHandler(this.MenuClick);

			this.TrianglesAdd.Name = "TrianglesAdd";
			this.TrianglesAdd.Text = "TrianglesAdd";
			this.TrianglesAdd.Click += new System.EventHandler(this.MenuClick);

			this.TrianglesSwap.Name = "TrianglesSwap";
			this.TrianglesSwap.Text = "TrianglesSwap";
			this.TrianglesSwap.Click += new System.EventHandler(this.MenuClick);

			this.TriangulationCopy.Name = "TriangulationCopy";
			this.TriangulationCopy.Text = "TriangulationCopy";
			this.TriangulationCopy.Click += new System.EventHandler(this.MenuClick);

			this.CombineDialog.Name = "CombineDialog";
			this.CombineDialog.Text = "CombineDialog";
			this.CombineDialog.Click += new System.EventHandler(this.MenuClick);

			this.VisualizeDialog.Name = "VisualizeDialog";
			this.VisualizeDialog.Text = "VisualizeDialog";
			this.VisualizeDialog.Click += new System.EventHandler(this.MenuClick);

			this.QueryPointElevation.Name = "QueryPointElevation";
			this.QueryPointElevation.Text = "QueryPointElevation";
			this.QueryPointElevation.Click += new System.EventHandler(this.MenuClick);
			// 
			// GroundRegion
			// 
			this.GroundRegion.Dock = System.Windows.Forms.DockStyle.Left;
			this.GroundRegion.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.RegionDraw,
						this.RegionDrawLevels,
						this.RegionLevel,
						this.RegionLevelPoint,
						this.ContourTextLine});
			this.GroundRegion.Name = "GroundRegion";
			this.GroundRegion.Text = "GroundRegion";

			this.RegionDraw.Name = "RegionDraw";
			this.RegionDraw.Text = "RegionDraw";
			this.RegionDraw.Click += new System.EventHandler(this.MenuClick);

			this.RegionDrawLevels.Name = "RegionDrawLevels";
			this.RegionDrawLevels.Text = "RegionDrawLevels";
			this.RegionDrawLevels.Click += new System.EventHandler(this.MenuClick);

			this.RegionLevel.Name = "RegionLevel";
			this.RegionLevel.Text = "RegionLevel";
			this.RegionLevel.Click += new System.EventHandler(this.MenuClick);

			this.RegionLevelPoint.Name = "RegionLevelPoint";
			this.RegionLevelPoint.Text = "RegionLevelPoint";
			this.RegionLevelPoint.Click += new System.EventHandler(this.MenuClick);

			this.ContourTextLine.Name = "ContourTextLine";
			this.ContourTextLine.Text = "ContourTextLine";
			this.ContourTextLine.Click += new System.EventHandler(this.MenuClick);
			// 
			// GroundModify
			// 
			this.GroundModify.Dock = System.Windows.Forms.DockStyle.Left;
			this.GroundModify.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ModifyCutFill});
			this.GroundModify.Name = "GroundModify";
			this.GroundModify.Text = "GroundModify";

			this.ModifyCutFill.Name = "ModifyCutFill";
			this.ModifyCutFill.Text = "ModifyCutFill";
			this.ModifyCutFill.Click += new System.EventHandler(this.MenuClick);
			// 
			// GroundExport
			// 
			this.GroundExport.Dock = System.Windows.Forms.DockStyle.Left;
			this.GroundExport.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.ExportIFC,
						this.ExportIM4});
			this.GroundExport.Name = "GroundExport";
			this.GroundExport.Text = "GroundExport";

			this.ExportIFC.Name = "ExportIFC";
			this.ExportIFC.Text = "ExportIFC";
			this.ExportIFC.Click += new System.EventHandler(this.MenuClick);

			this.ExportIM4.Name = "ExportIM4";
			this.ExportIM4.Text = "ExportIM4";
			this.ExportIM4.Click += new System.EventHandler(this.MenuClick);
			// 
			// GroundTab
			// 
			this.GroundTab.Name = "GroundTab";
			this.GroundTab.Panel = this.GroundPanel;
			this.GroundTab.Text = "GroundTab";
			// 
			// Menu
			// 
			this.Menu.Name = "Menu";
			this.Menu.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FileNew,
						this.FileOpen,
						this.FileRecent,
						this.FileRecover,
						this.FileSave,
						this.FileSaveAs,
						this.FileSaveBackground,
						this.FileSaveBackgrounds,
						this.FileSaveBackgroundModel,
						this.FilePrint,
						this.FilePurge,
						this.FileDeleteXProps,
						this.FileXRefs,
						this.FileSettings,
						this.FileHelp,
						this.FileAbout,
						this.FileClose});
			this.Menu.Text = "Menu";
			this.Menu.PopupOpen += this.MenuOpen;

			this.FileNew.Name = "FileNew";
			this.FileNew.Text = "FileNew";
			this.FileNew.Click += new System.EventHandler(this.MenuClick);

			this.FileOpen.Name = "FileOpen";
			this.FileOpen.Text = "FileOpen";
			this.FileOpen.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent.Name = "FileRecent";
			this.FileRecent.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
						this.FileRecent1,
						this.FileRecent2,
						this.FileRecent3,
						this.FileRecent4,
						this.FileRecent5,
						this.FileRecent6,
						this.FileRecent7,
						this.FileRecent8,
						this.FileRecent9,
						this.FileRecent10});
			this.FileRecent.Text = "FileRecent";

			this.FileRecent1.Name = "FileRecent1";
			this.FileRecent1.Tag = "FileRecent";
			this.FileRecent1.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent2.Name = "FileRecent2";
			this.FileRecent2.Tag = "FileRecent";
			this.FileRecent2.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent3.Name = "FileRecent3";
			this.FileRecent3.Tag = "FileRecent";
			this.FileRecent3.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent4.Name = "FileRecent4";
			this.FileRecent4.Tag = "FileRecent";
			this.FileRecent4.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent5.Name = "FileRecent5";
			this.FileRecent5.Tag = "FileRecent";
			this.FileRecent5.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent6.Name = "FileRecent6";
			this.FileRecent6.Tag = "FileRecent";
			this.FileRecent6.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent7.Name = "FileRecent7";
			this.FileRecent7.Tag = "FileRecent";
			this.FileRecent7.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent8.Name = "FileRecent8";
			this.FileRecent8.Tag = "FileRecent";
			this.FileRecent8.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent9.Name = "FileRecent9";
			this.FileRecent9.Tag = "FileRecent";
			this.FileRecent9.Click += new System.EventHandler(this.MenuClick);

			this.FileRecent10.Name = "FileRecent10";
			this.FileRecent10.Tag = "FileRecent";
			this.FileRecent10.Click += new System.EventHandler(this.MenuClick);

			this.FileRecover.Name = "FileRecover";
			this.FileRecover.Text = "FileRecover";
			this.FileRecover.Click += new System.EventHandler(this.MenuClick);

			this.FileSave.Name = "FileSave";
			this.FileSave.Text = "FileSave";
			this.FileSave.Click += new System.EventHandler(this.MenuClick);

			this.FileSaveAs.Name = "FileSaveAs";
			this.FileSaveAs.Text = "FileSaveAs";
			this.FileSaveAs.Click += new System.EventHandler(this.MenuClick);

			this.FileSaveBackground.Name = "FileSaveBackground";
			this.FileSaveBackground.Text = "FileSaveBackground";
			this.FileSaveBackground.Click += new System.EventHandler(this.MenuClick);

			this.FileSaveBackgrounds.Name = "FileSaveBackgrounds";
			this.FileSaveBackgrounds.Text = "FileSaveBackgrounds";
			this.FileSaveBackgrounds.Click += new System.EventHandler(this.MenuClick);

			this.FileSaveBackgroundModel.Name = "FileSaveBackgroundModel";
			this.FileSaveBackgroundModel.Text = "FileSaveBackgroundModel";
			this.FileSaveBackgroundModel.Click += new System.EventHandler(this.MenuClick);

			this.FilePrint.Name = "FilePrint";
			this.FilePrint.Text = "FilePrint";
			this.FilePrint.Click += new System.EventHandler(this.MenuClick);

			this.FilePurge.Name = "FilePurge";
			this.FilePurge.Text = "FilePurge";
			this.FilePurge.Click += new System.EventHandler(this.MenuClick);

			this.FileDeleteXProps.Name = "FileDeleteXProps";
			this.FileDeleteXProps.Text = "FileDeleteXProps";
			this.FileDeleteXProps.Click += new System.EventHandler(this.MenuClick);

			this.FileXRefs.Name = "FileXRefs";
			this.FileXRefs.Text = "FileXRefs";
			this.FileXRefs.Click += new System.EventHandler(this.MenuClick);

			this.FileSettings.Name = "FileSettings";
			this.FileSettings.Text = "FileSettings";
			this.FileSettings.Click += new System.EventHandler(this.MenuClick);

			this.FileHelp.Name = "FileHelp";
			this.FileHelp.Text = "FileHelp";
			this.FileHelp.Click += new System.EventHandler(this.MenuClick);

			this.FileAbout.Name = "FileAbout";
			this.FileAbout.Text = "FileAbout";
			this.FileAbout.Click += new System.EventHandler(this.MenuClick);

			this.FileClose.Name = "FileClose";
			this.FileClose.Text = "FileClose";
			this.FileClose.Click += new System.EventHandler(this.MenuClick);

			this.MenuUndo.Name = "MenuUndo";
			this.MenuUndo.Text = "MenuUndo";

			this.MenuRedo.Name = "MenuRedo";
			this.MenuRedo.Text = "MenuRedo";

			this.Logo.Name = "Logo";
			// 
			// SnapMenu
			// 
			this.SnapMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.SnapCommon,
						this.SnapAll,
						this.SnapNone,
						this.SnapSeparator,
						this.SnapEnd,
						this.SnapIntersection,
						this.SnapInsert,
						this.SnapNearest,
						this.SnapPerpendicular,
						this.SnapCenter,
						this.SnapMiddle,
						this.toolStripSeparator1,
						this.SnapFlat});
			this.SnapMenu.Name = "SnapMenu";

			this.SnapCommon.Name = "SnapCommon";
			this.SnapCommon.Text = "SnapCommon";
			this.SnapCommon.Click += new System.EventHandler(this.MenuClick);

			this.SnapAll.Name = "SnapAll";
			this.SnapAll.Text = "SnapAll";
			this.SnapAll.Click += new System.EventHandler(this.MenuClick);

			this.SnapNone.Name = "SnapNone";
			this.SnapNone.Text = "SnapNone";
			this.SnapNone.Click += new System.EventHandler(this.MenuClick);

			this.SnapSeparator.Name = "SnapSeparator";

			this.SnapEnd.Name = "SnapEnd";
			this.SnapEnd.Text = "SnapEnd";
			this.SnapEnd.Click += new System.EventHandler(this.MenuClick);

			this.SnapIntersection.Name = "SnapIntersection";
			this.SnapIntersection.Text = "SnapIntersection";
			this.SnapIntersection.Click += new System.EventHandler(this.MenuClick);

			this.SnapInsert.Name = "SnapInsert";
			this.SnapInsert.Text = "SnapInsert";
			this.SnapInsert.Click += new System.EventHandler(this.MenuClick);

			this.SnapNearest.Name = "SnapNearest";
			this.SnapNearest.Text = "SnapNearest";
			this.SnapNearest.Click += new System.EventHandler(this.MenuClick);

			this.SnapPerpendicular.Name = "SnapPerpendicular";
			this.SnapPerpendicular.Text = "SnapPerpendicular";
			this.SnapPerpendicular.Click += new System.EventHandler(this.MenuClick);

			this.SnapCenter.Name = "SnapCenter";
			this.SnapCenter.Text = "SnapCenter";
			this.SnapCenter.Click += new System.EventHandler(this.MenuClick);

			this.SnapMiddle.Name = "SnapMiddle";
			this.SnapMiddle.Text = "SnapMiddle";
			this.SnapMiddle.Click += new System.EventHandler(this.MenuClick);

			this.toolStripSeparator1.Name = "toolStripSeparator1";

			this.SnapFlat.Name = "SnapFlat";
			this.SnapFlat.Text = "SnapFlat";
			this.SnapFlat.Click += new System.EventHandler(this.MenuClick);
			// 
			// AidMenu
			// 
			this.AidMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.AidOrtho,
						this.AidGrid,
						this.AidSnap,
						this.AidNone});
			this.AidMenu.Name = "AidMenu";

			this.AidOrtho.Name = "AidOrtho";
			this.AidOrtho.Text = "AidOrtho";
			this.AidOrtho.Click += new System.EventHandler(this.MenuClick);

			this.AidGrid.Name = "AidGrid";
			this.AidGrid.Text = "AidGrid";
			this.AidGrid.Click += new System.EventHandler(this.MenuClick);

			this.AidSnap.Name = "AidSnap";
			this.AidSnap.Text = "AidSnap";
			this.AidSnap.Click += new System.EventHandler(this.MenuClick);

			this.AidNone.Name = "AidNone";
			this.AidNone.Text = "AidNone";
			this.AidNone.Click += new System.EventHandler(this.MenuClick);
			// 
			// ZoomMenu
			// 
			this.ZoomMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.ViewToolZoomWindow,
						this.ViewToolZoomIn,
						this.ViewToolZoomOut});
			this.ZoomMenu.Name = "ZoomMenu";

			this.ViewToolZoomWindow.Name = "ViewToolZoomWindow";
			this.ViewToolZoomWindow.Tag = "ZoomWindow";
			this.ViewToolZoomWindow.Text = "ViewToolZoomWindow";
			this.ViewToolZoomWindow.Click += new System.EventHandler(this.MenuClick);

			this.ViewToolZoomIn.Name = "ViewToolZoomIn";
			this.ViewToolZoomIn.Tag = "ZoomIn";
			this.ViewToolZoomIn.Text = "ViewToolZoomIn";
			this.ViewToolZoomIn.Click += new System.EventHandler(this.MenuClick);

			this.ViewToolZoomOut.Name = "ViewToolZoomOut";
			this.ViewToolZoomOut.Tag = "ZoomOut";
			this.ViewToolZoomOut.Text = "ViewToolZoomOut";
			this.ViewToolZoomOut.Click += new System.EventHandler(this.MenuClick);
			// 
			// PointSymbolImages
			// 
			this.PointSymbolImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.PointSymbolImages.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// TextAlignImages
			// 
			this.TextAlignImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.TextAlignImages.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// ViewTools: buttons over the drawing; Tag names the command, Menu the menu to open
			// 
			this.ViewToolHome.Location = new System.Drawing.Point(15, 169);
			this.ViewToolHome.Name = "ViewToolHome";
			this.ViewToolHome.Size = new System.Drawing.Size(28, 28);
			this.ViewToolHome.Tag = "ViewHome";
			this.ViewToolHome.Controller = this.ViewTools;
			this.ViewToolHome.Click += new System.EventHandler(this.MenuClick);

			this.ViewTool3D.Location = new System.Drawing.Point(45, 169);
			this.ViewTool3D.Name = "ViewTool3D";
			this.ViewTool3D.Size = new System.Drawing.Size(28, 28);
			this.ViewTool3D.Tag = "View3D";
			this.ViewTool3D.Controller = this.ViewTools;
			this.ViewTool3D.Click += new System.EventHandler(this.MenuClick);

			this.ViewToolOrbit.Location = new System.Drawing.Point(75, 169);
			this.ViewToolOrbit.Name = "ViewToolOrbit";
			this.ViewToolOrbit.Size = new System.Drawing.Size(28, 28);
			this.ViewToolOrbit.Tag = "ViewOrbit";
			this.ViewToolOrbit.Controller = this.ViewTools;
			this.ViewToolOrbit.Click += new System.EventHandler(this.MenuClick);

			this.ViewToolZoom.Location = new System.Drawing.Point(105, 169);
			this.ViewToolZoom.Name = "ViewToolZoom";
			this.ViewToolZoom.Size = new System.Drawing.Size(28, 28);
			this.ViewToolZoom.Tag = "ZoomAll";
			this.ViewToolZoom.Controller = this.ViewTools;
			this.ViewToolZoom.Click += new System.EventHandler(this.MenuClick);

			this.ViewToolZoomMenu.Location = new System.Drawing.Point(135, 169);
			this.ViewToolZoomMenu.Name = "ViewToolZoomMenu";
			this.ViewToolZoomMenu.Size = new System.Drawing.Size(28, 28);
			this.ViewToolZoomMenu.Menu = this.ZoomMenu;
			this.ViewToolZoomMenu.Controller = this.ViewTools;

			this.ViewToolPan.Location = new System.Drawing.Point(165, 169);
			this.ViewToolPan.Name = "ViewToolPan";
			this.ViewToolPan.Size = new System.Drawing.Size(28, 28);
			this.ViewToolPan.Tag = "ZoomPan";
			this.ViewToolPan.Controller = this.ViewTools;
			this.ViewToolPan.Click += new System.EventHandler(this.MenuClick);

			this.ViewToolSnap.Location = new System.Drawing.Point(195, 169);
			this.ViewToolSnap.Name = "ViewToolSnap";
			this.ViewToolSnap.Size = new System.Drawing.Size(28, 28);
			this.ViewToolSnap.Menu = this.SnapMenu;
			this.ViewToolSnap.Controller = this.ViewTools;

			this.ViewToolAid.Location = new System.Drawing.Point(225, 169);
			this.ViewToolAid.Name = "ViewToolAid";
			this.ViewToolAid.Size = new System.Drawing.Size(28, 28);
			this.ViewToolAid.Menu = this.AidMenu;
			this.ViewToolAid.Controller = this.ViewTools;
			// 
			// CAD
			// 
			this.CAD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CAD.Location = new System.Drawing.Point(0, 154);
			this.CAD.Name = "CAD";
			this.CAD.Size = new System.Drawing.Size(1024, 566);
			this.CAD.TabIndex = 1;
			this.CAD.ActionStart += this.CAD_ActionStart;
			this.CAD.ActionEnd += this.CAD_ActionEnd;
			this.CAD.vdMouseDown += this.CAD_vdMouseDown;
			this.CAD.vdMouseDoubleClick += this.CAD_vdMouseDoubleClick;
			this.CAD.vdKeyDown += this.CAD_vdKeyDown;
			this.CAD.MouseMove += this.CAD_MouseMove;
			this.CAD.AfterOpenDocument += this.CAD_AfterOpenDocument;
			this.CAD.AfterAddItem += this.CAD_AfterAddItem;
			this.CAD.AfterModifyObject += this.CAD_AfterModifyObject;
			this.CAD.DrawOverAll += this.CAD_DrawOverAll;
			this.CAD.FilterActionPoint += this.CAD_FilterActionPoint;
			this.CAD.GripSelectionModified += this.CAD_GripSelectionModified;
			// 
			// Not placed on the ribbon
			// 
			this.textBox1.Name = "textBox1";
			this.textBox3.Name = "textBox3";
			this.textBox4.Name = "textBox4";
			this.textBox6.Name = "textBox6";
			this.PropColor.Name = "PropColor";
			// 
			// MasterForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1024, 720);
			this.Controls.Add(this.ViewToolHome);
			this.Controls.Add(this.ViewTool3D);
			this.Controls.Add(this.ViewToolOrbit);
			this.Controls.Add(this.ViewToolZoom);
			this.Controls.Add(this.ViewToolZoomMenu);
			this.Controls.Add(this.ViewToolPan);
			this.Controls.Add(this.ViewToolSnap);
			this.Controls.Add(this.ViewToolAid);
			this.Controls.Add(this.CAD);
			this.Controls.Add(this.Ribbon);
			this.Name = "MasterForm";
			this.Activated += new System.EventHandler(this.MasterForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MasterForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MasterForm_FormClosed);
			this.Resize += new System.EventHandler(this.MasterForm_Resize);
			this.Ribbon.ResumeLayout(false);
			this.ViewPanel.ResumeLayout(false);
			this.ribbonPanel1.ResumeLayout(false);
			this.CheckPanel.ResumeLayout(false);
			this.DrawPanel.ResumeLayout(false);
			this.FormatPanel.ResumeLayout(false);
			this.CalcPanel.ResumeLayout(false);
			this.SurveyPanel.ResumeLayout(false);
			this.GroundPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
