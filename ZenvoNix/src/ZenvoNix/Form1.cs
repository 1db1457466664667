/*
 * Builds the main window of a Windows Forms tool that keeps section tables in a local database and
 * turns them into an Excel workbook, an export archive and a set of per-sheet text files. The
 * constructor makes sure the working folders, the database, the schema file and the steps file
 * exist. It then obtains one dialog object per table and loads the establishment flags from
 * IDENTIFICATION into the shared static state. The buttons open the table dialogs, or run one of
 * three pipelines: validate and fill the workbook through Excel interop, write and zip the export
 * files, or read workbook sheets into text files, pack them into an archive and launch an external
 * program. Every sheet edit follows the same order: Unprotect with sPassword, change cells,
 * PositionneAuto, then Protect again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Text;
using System.Resources;
using System.Configuration;
using Utils;

using GestionArchivePop;
using Ini;
using UtilPOP;

namespace ZenvoNix
{
	/// <summary>
	/// Description résumée de Form1.
	/// </summary>
	public partial class Form1 : Form
	{
		#region membres

		/// <summary>
		/// Each dialog field is assigned once in the constructor from a static get method that
		/// receives the same state and database access. The click handlers below then reuse these
		/// instances on every click.
		/// </summary>
		private Identification OIdentification;
		private SAC OSAC;
		private SAMT OSAMT;
		private SAMXT OSAMXT;
		private ConsExternes OConsExternes;
		private LogistiqueSI2 OLogistiqueSI2;
		private MIG OMIG;
		private ActivitesCliniques OActivitesCliniques;
		private BudgetsAnnexes OBudgetsAnnexes;
		
		/// <summary>
		/// Missing.Value is passed for every optional COM argument of Workbooks.Open and
		/// Worksheet.Protect, so Excel applies its own defaults.
		/// </summary>
		object M = System.Reflection.Missing.Value;
		/// <summary>
		/// Both generation methods assign this field anew. Each calls Workbooks.Close and Quit on
		/// it when it finishes or fails.
		/// </summary>
		public Excel.Application excelApp;
		/// <summary>
		/// Shared flags loaded by chargeEtat are read by gereBoutons, by the workbook methods and
		/// by the archive step.
		/// </summary>
		static Etat OEtat = Etat.getEtat();
		/// <summary>
		/// Static initializers run before the constructor, so the database access built from the
		/// state's connection data is already usable when the constructor checks and creates files.
		/// </summary>
		static QUATEVIA.API.PP.UTILS.BD.AccesBD OAccesBD = QUATEVIA.API.PP.UTILS.BD.AccesBD.getAccesBD(OEtat.getDataConnexion());
		static Explorateur OExplorateur = new Explorateur();
		static QUATEVIA.API.PP.UTILS.ZIP.ZipLib oZipLib = new QUATEVIA.API.PP.UTILS.ZIP.ZipLib();

		/// <summary>
		/// The same password unprotects and reprotects every sheet, and it is also the zip password
		/// in the export.
		/// </summary>
		private string sPassword="CHANGE_ME";
		/// <summary>
		/// -1 marks "no process". BeforeBookClose kills the process with this id and then resets
		/// the field to -1.
		/// </summary>
		private int ProcessExcel=-1;

		#endregion
		#region déclarations
		private System.Windows.Forms.Button buttonParametrage;
		private System.Windows.Forms.Button buttonSAC;
		private System.Windows.Forms.Button buttonSAMT;
		private System.Windows.Forms.Button buttonSAMIXTE;
		private System.Windows.Forms.Button buttonExportZenvoNix;
		private System.Windows.Forms.Button buttonLogistiqueMedicale;
		private System.Windows.Forms.Button buttonRealiserEtapesComptables;
		private System.Windows.Forms.Button buttonQuitter;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Button buttonAjoutePOP;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Button buttonMIG;
		private System.Windows.Forms.Button buttonActivitesCliniques;
		private System.Windows.Forms.Button buttonConsExt;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonBudgetsAnnexes;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Excel.AppEvents_WorkbookDeactivateEventHandler EventDel_BeforeBookClose;

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region constructeur
		/// <summary>
		/// InitializeComponent must run first so the buttons exist before gereBoutons touches them.
		/// The file checks come before the dialog objects are built. chargeEtat must run before
		/// gereBoutons, because gereBoutons reads bPublic.
		/// </summary>
		public Form1()
		{
			#region InitializeComponent
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			#endregion
			
			// si les répertoires n'existent pas, on les crée
			if (!Directory.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_TRAVAIL"]))
			{
				// Each setting value is appended directly to sPathFichiers, so any path separator
				// has to come from one of the two strings.
				Directory.CreateDirectory(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_TRAVAIL"]);
			}
			if (!Directory.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_BD"]))
			{
				Directory.CreateDirectory(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_BD"]);
			}
			if (!Directory.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_EXPORT_ARAMIS"]))
			{				
				Directory.CreateDirectory(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_EXPORT_ARAMIS"]);
			}
			if (!Directory.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_SAUVEGARDE"]))
			{				
				Directory.CreateDirectory(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_SAUVEGARDE"]);
			}
			
			// creation de la base de données vierge si elle n'existe pas
			if (!File.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["BD"]))
			{
				// A blank database is created from the resources folder only when the file named
				// by the BD setting is missing. An existing database is left untouched.
				OAccesBD.CreateDB(Etat.sPathApplication+"\\ressources\\");
			}

			// copie du fichier schema si besoin
			if (!File.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["SHEMA_INI"]))
			{
				// The schema file is written from the embedded resource only when it is absent, so
				// a file already in place is kept.
				CopySchemaIni(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["SHEMA_INI"]);
			}

			// copie des étapes si besoin
			if (!File.Exists(Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_TRAVAIL"]+System.Configuration.ConfigurationSettings.AppSettings["FILE_ETAPES"]))
			{
				// Overwrite is false. The File.Exists check above guarantees the target is
				// missing, which matters because File.Copy with false throws when the destination
				// exists.
				File.Copy(Etat.sPathApplication+"\\ressources\\"+System.Configuration.ConfigurationSettings.AppSettings["FILE_ETAPES"],Etat.sPathFichiers+System.Configuration.ConfigurationSettings.AppSettings["REP_TRAVAIL"]+System.Configuration.ConfigurationSettings.AppSettings["FILE_ETAPES"],false);
			}
			OIdentification=Identification.getIdentification(OEtat,OAccesBD);
			OSAC=SAC.getSAC(OEtat,OAccesBD);
			OSAMT=SAMT.getSAMT(OEtat,OAccesBD);
			OSAMXT=SAMXT.getSAMXT(OEtat,OAccesBD);
			OActivitesCliniques=ActivitesCliniques.getActivitesCliniques(OEtat,OAccesBD);
			OBudgetsAnnexes=BudgetsAnnexes.getBudgetsAnnexes(OEtat,OAccesBD);
			OConsExternes=ConsExternes.getConsExternes(OEtat,OAccesBD);
			OLogistiqueSI2=LogistiqueSI2.getLogistiqueSI2(OEtat,OAccesBD);
			OMIG=MIG.getMIG(OEtat,OAccesBD);
			// chargeEtat reads the first IDENTIFICATION row into OEtat. It has to precede
			// gereBoutons, which depends on the bPublic value it sets.
			chargeEtat();
			gereBoutons();
		}
		#endregion
		#region dispose

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard designer dispose pattern: components are released only when called from
			// Dispose(), not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.buttonParametrage = new System.Windows.Forms.Button();
			this.buttonSAC = new System.Windows.Forms.Button();
			this.buttonSAMT = new System.Windows.Forms.Button();
			this.buttonSAMIXTE = new System.Windows.Forms.Button();
			this.buttonExportZenvoNix = new System.Windows.Forms.Button();
			this.buttonConsExt = new System.Windows.Forms.Button();
			this.buttonLogistiqueMedicale = new System.Windows.Forms.Button();
			this.buttonRealiserEtapesComptables = new System.Windows.Forms.Button();
			this.buttonQuitter = new System.Windows.Forms.Button();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.buttonAjoutePOP = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.buttonMIG = new System.Windows.Forms.Button();
			this.buttonActivitesCliniques = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonBudgetsAnnexes = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonParametrage
			// 
			this.buttonParametrage.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonParametrage.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonParametrage.Location = new System.Drawing.Point(56, 8);
			this.buttonParametrage.Name = "buttonParametrage";
			this.buttonParametrage.Size = new System.Drawing.Size(136, 32);
			this.buttonParametrage.TabIndex = 0;
			this.buttonParametrage.Text = "Identification";
			this.buttonParametrage.Click += new System.EventHandler(this.buttonParametrage_Click);
			// 
			// buttonSAC
			// 
			this.buttonSAC.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonSAC.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonSAC.Location = new System.Drawing.Point(16, 16);
			this.buttonSAC.Name = "buttonSAC";
			this.buttonSAC.Size = new System.Drawing.Size(56, 48);
			this.buttonSAC.TabIndex = 1;
			this.buttonSAC.Text = "SAC";
			this.buttonSAC.Click += new System.EventHandler(this.buttonSAC_Click);
			// 
			// buttonSAMT
			// 
			this.buttonSAMT.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonSAMT.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonSAMT.Location = new System.Drawing.Point(88, 16);
			this.buttonSAMT.Name = "buttonSAMT";
			this.buttonSAMT.Size = new System.Drawing.Size(56, 48);
			this.buttonSAMT.TabIndex = 2;
			this.buttonSAMT.Text = "SAMT";
			this.buttonSAMT.Click += new System.EventHandler(this.buttonSAMT_Click);
			// 
			// buttonSAMIXTE
			// 
			this.buttonSAMIXTE.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonSAMIXTE.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonSAMIXTE.Location = new System.Drawing.Point(160, 16);
			this.buttonSAMIXTE.Name = "buttonSAMIXTE";
			this.buttonSAMIXTE.Size = new System.Drawing.Size(56, 48);
			this.buttonSAMIXTE.TabIndex = 3;
			this.buttonSAMIXTE.Text = "SAMX";
			this.buttonSAMIXTE.Click += new System.EventHandler(this.buttonSAMIXTE_Click);
			// 
			// buttonExportZenvoNix
			// 
			this.buttonExportZenvoNix.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonExportZenvoNix.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonExportZenvoNix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonExportZenvoNix.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonExportZenvoNix.Location = new System.Drawing.Point(56, 136);
			this.buttonExportZenvoNix.Name = "buttonExportZenvoNix";
			this.buttonExportZenvoNix.Size = new System.Drawing.Size(136, 32);
			this.buttonExportZenvoNix.TabIndex = 4;
			this.buttonExportZenvoNix.Text = "Export pour ARAMIS";
			this.buttonExportZenvoNix.Click += new System.EventHandler(this.buttonExportZenvoNix_Click);
			// 
			// buttonConsExt
			// 
			this.buttonConsExt.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonConsExt.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonConsExt.Location = new System.Drawing.Point(128, 280);
			this.buttonConsExt.Name = "buttonConsExt";
			this.buttonConsExt.Size = new System.Drawing.Size(96, 48);
			this.buttonConsExt.TabIndex = 5;
			this.buttonConsExt.Text = "Consultations et soins externes";
			this.buttonConsExt.Click += new System.EventHandler(this.buttonConsExt_Click);
			// 
			// buttonLogistiqueMedicale
			// 
			this.buttonLogistiqueMedicale.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonLogistiqueMedicale.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonLogistiqueMedicale.Location = new System.Drawing.Point(24, 224);
			this.buttonLogistiqueMedicale.Name = "buttonLogistiqueMedicale";
			this.buttonLogistiqueMedicale.Size = new System.Drawing.Size(96, 48);
			this.buttonLogistiqueMedicale.TabIndex = 7;
			this.buttonLogistiqueMedicale.Text = "Logistique Médicale";
			this.buttonLogistiqueMedicale.Click += new System.EventHandler(this.buttonLogistiqueMedicale_Click);
			// 
			// buttonRealiserEtapesComptables
			// 
			this.buttonRealiserEtapesComptables.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonRealiserEtapesComptables.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRealiserEtapesComptables.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonRealiserEtapesComptables.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonRealiserEtapesComptables.Location = new System.Drawing.Point(64, 408);
			this.buttonRealiserEtapesComptables.Name = "buttonRealiserEtapesComptables";
			this.buttonRealiserEtapesComptables.Size = new System.Drawing.Size(136, 32);
			this.buttonRealiserEtapesComptables.TabIndex = 9;
			this.buttonRealiserEtapesComptables.Text = "Génération du classeur";
			this.buttonRealiserEtapesComptables.Click += new System.EventHandler(this.buttonRealiserEtapesComptables_Click);
			// 
			// buttonQuitter
			// 
			this.buttonQuitter.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonQuitter.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonQuitter.Location = new System.Drawing.Point(64, 488);
			this.buttonQuitter.Name = "buttonQuitter";
			this.buttonQuitter.Size = new System.Drawing.Size(136, 32);
			this.buttonQuitter.TabIndex = 10;
			this.buttonQuitter.Text = "Quitter";
			this.buttonQuitter.Click += new System.EventHandler(this.buttonQuitter_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 531);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(248, 22);
			this.statusBar1.TabIndex = 11;
			// 
			// buttonAjoutePOP
			// 
			this.buttonAjoutePOP.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonAjoutePOP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAjoutePOP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonAjoutePOP.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonAjoutePOP.Location = new System.Drawing.Point(64, 448);
			this.buttonAjoutePOP.Name = "buttonAjoutePOP";
			this.buttonAjoutePOP.Size = new System.Drawing.Size(136, 32);
			this.buttonAjoutePOP.TabIndex = 12;
			this.buttonAjoutePOP.Text = "Ajout dans le panier d\'ePOP";
			this.buttonAjoutePOP.Click += new System.EventHandler(this.buttonAjoutePOP_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2});
			this.menuItem1.Text = "Aide";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "Manuel d\'utilisation";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// buttonMIG
			// 
			this.buttonMIG.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonMIG.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonMIG.Location = new System.Drawing.Point(128, 224);
			this.buttonMIG.Name = "buttonMIG";
			this.buttonMIG.Size = new System.Drawing.Size(96, 48);
			this.buttonMIG.TabIndex = 13;
			this.buttonMIG.Text = "MIG et DNDR";
			this.buttonMIG.Click += new System.EventHandler(this.buttonMIG_Click);
			// 
			// buttonActivitesCliniques
			// 
			this.buttonActivitesCliniques.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonActivitesCliniques.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonActivitesCliniques.Location = new System.Drawing.Point(24, 280);
			this.buttonActivitesCliniques.Name = "buttonActivitesCliniques";
			this.buttonActivitesCliniques.Size = new System.Drawing.Size(96, 48);
			this.buttonActivitesCliniques.TabIndex = 14;
			this.buttonActivitesCliniques.Text = "Activités Cliniques hors MCO";
			this.buttonActivitesCliniques.Click += new System.EventHandler(this.buttonActivitesCliniques_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.buttonSAC);
			this.panel1.Controls.Add(this.buttonSAMT);
			this.panel1.Controls.Add(this.buttonSAMIXTE);
			this.panel1.ForeColor = System.Drawing.Color.Navy;
			this.panel1.Location = new System.Drawing.Point(8, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(232, 120);
			this.panel1.TabIndex = 15;
			// 
			// buttonBudgetsAnnexes
			// 
			this.buttonBudgetsAnnexes.BackColor = System.Drawing.Color.LemonChiffon;
			this.buttonBudgetsAnnexes.ForeColor = System.Drawing.Color.MidnightBlue;
			this.buttonBudgetsAnnexes.Location = new System.Drawing.Point(80, 336);
			this.buttonBudgetsAnnexes.Name = "buttonBudgetsAnnexes";
			this.buttonBudgetsAnnexes.Size = new System.Drawing.Size(88, 48);
			this.buttonBudgetsAnnexes.TabIndex = 16;
			this.buttonBudgetsAnnexes.Text = "Budgets Annexes";
			this.buttonBudgetsAnnexes.Click += new System.EventHandler(this.buttonBudgetsAnnexes_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.ForeColor = System.Drawing.Color.Navy;
			this.panel2.Location = new System.Drawing.Point(8, 200);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(232, 200);
			this.panel2.TabIndex = 17;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Navy;
			this.label1.Location = new System.Drawing.Point(24, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 18;
			this.label1.Text = "Sections d\'analyse";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.Navy;
			this.label2.Location = new System.Drawing.Point(24, 192);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "Autres sections";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.AliceBlue;
			this.ClientSize = new System.Drawing.Size(248, 553);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonBudgetsAnnexes);
			this.Controls.Add(this.buttonActivitesCliniques);
			this.Controls.Add(this.buttonMIG);
			this.Controls.Add(this.buttonAjoutePOP);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.buttonQuitter);
			this.Controls.Add(this.buttonRealiserEtapesComptables);
			this.Controls.Add(this.buttonLogistiqueMedicale);
			this.Controls.Add(this.buttonConsExt);
			this.Controls.Add(this.buttonExportZenvoNix);
			this.Controls.Add(this.buttonParametrage);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ZenvoNix MCO 1.3.0";
			this.TransparencyKey = System.Drawing.Color.Gray;
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region premières lignes et génération

		/// <summary>
		/// Windows Forms and Excel COM interop both need a single-threaded apartment on the UI
		/// thread.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until the main form closes.
			Application.Run(new Form1());
		}
		#endregion
		#region buttonRealiserEtapesComptables_Click(object sender, EventArgs e)
		/// <summary>
		/// Workbook generation runs only when every check in autoriseSaisie passes. Each failed
		/// check has already shown its own message.
		/// </summary>
		private void buttonRealiserEtapesComptables_Click(object sender, EventArgs e)
		{
			if (autoriseSaisie())
			{
				construitClasseur();
			}
		}
		#endregion

		#region fonctions locales
		/// <summary>
		/// Enables the budgets-annexes and external-consultations buttons only when bPublic is
		/// true. It is re-run after the identification dialog, so the buttons follow whatever
		/// bPublic holds at that moment.
		/// </summary>
		private void gereBoutons()
		{
			if (OEtat.bPublic)
			{
				buttonBudgetsAnnexes.Enabled=true;
				buttonConsExt.Enabled=true;
			}
			else
			{
				buttonBudgetsAnnexes.Enabled=false;
				buttonConsExt.Enabled=false;
			}
		}
		/// <summary>
		/// Reads the first IDENTIFICATION row, whose columns are named in a fixed order, so index 0
		/// is plateau, 1 dgf, 2 finess, 3 raison_sociale and 4 partiel. If the table has no row,
		/// Rows[0] throws.
		/// </summary>
		private void chargeEtat()
		{
			#region charge
			DataTable dt;

			dt=OAccesBD.doREQ_SEL_DT("SELECT plateau,dgf,finess,raison_sociale,partiel FROM IDENTIFICATION","Identification");
			// The comparison is exact and case-sensitive. Only the text "oui" gives true; "Oui",
			// an empty cell or any other value gives false. The same rule applies to dgf and
			// partiel below.
			if (dt.Rows[0][0].ToString()=="oui")
			{
				OEtat.bPlateauMedTec=true;
			}
			else
			{
				OEtat.bPlateauMedTec=false;
			}
			if (dt.Rows[0][1].ToString()=="oui")
			{
				OEtat.bPublic=true;
			}
			else
			{
				OEtat.bPublic=false;
			}
			OEtat.sFiness=dt.Rows[0][2].ToString();
			OEtat.sRaisonSociale=dt.Rows[0][3].ToString();
			if (dt.Rows[0][4].ToString()=="oui")
			{
				OEtat.bPartiel=true;
			}
			else
			{
				OEtat.bPartiel=false;
			}
			#endregion
		}
		#endregion

		#region fonctions locales
		/// <summary>
		/// The checks run in order, and the first failure shows a message and returns false. The
		/// order is: codes with the listed prefixes in SAC, codes with the listed prefixes in
		/// SAMXT, any code repeated across or within SAC, SAMT and SAMXT, and finally at least one
		/// SAC row.
		/// </summary>
		private bool autoriseSaisie()
		{
			#region Verification
			DataTable dt;

			// LIKE with a trailing % matches any SAC code that starts with either prefix. A single
			// match blocks generation.
			dt=OAccesBD.doREQ_SEL_DT("SELECT * FROM SAC WHERE code like '923120%' or code like '923030%'","SAC");
			if (dt.Rows.Count!=0)
			{
				MessageBox.Show("SA de réanimation non admise en SAC, impossible de continuer","ZenvoNix");
				return false;
			}

			dt=OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMXT WHERE code like '9224224%' or code like '92244%'","SAMT");
			if (dt.Rows.Count!=0)
			{
				MessageBox.Show("SAMT non admise en SAMX, impossible de continuer","ZenvoNix");
				return false;
			}

			// TEMP is rebuilt on each call: it is dropped, then recreated by SELECT INTO with the
			// SAC codes. The duplicate check therefore always sees the current data.
			OAccesBD.doREQ_ACT("DROP TABLE TEMP");
			OAccesBD.doREQ_ACT("SELECT CODE INTO TEMP FROM SAC");
			
			dt = OAccesBD.doREQ_SEL_DT("SELECT CODE FROM SAMT","SAMT");
			for (int i=0;i<dt.Rows.Count;i++)
			{
				// Doubling single quotes keeps a code with an apostrophe a valid SQL literal. For
				// example, a code O'B is inserted as 'O''B'.
				OAccesBD.doREQ_ACT("INSERT INTO TEMP (CODE) VALUES ('"+dt.Rows[i][0].ToString().Replace("'","''")+"')");
			}

			dt = OAccesBD.doREQ_SEL_DT("SELECT CODE FROM SAMXT","SAMXT");
			for (int i=0;i<dt.Rows.Count;i++)
			{
				OAccesBD.doREQ_ACT("INSERT INTO TEMP (CODE) VALUES ('"+dt.Rows[i][0].ToString().Replace("'","''")+"')");
			}

			// A repeated code makes the total row count larger than the distinct count. Example:
			// SAC {A,B}, SAMT {B} and SAMXT {C} give 4 rows but 3 distinct codes, so generation is
			// refused. A code repeated inside a single table fails the same way.
			int iNombreSA=Convert.ToInt32(OAccesBD.doREQ_SEL("SELECT COUNT(*) FROM TEMP"));
			int iNombreSAFinale=Convert.ToInt32(OAccesBD.doREQ_SEL("SELECT COUNT(*) FROM (SELECT DISTINCT CODE FROM TEMP)DERIVEDTBL"));
			if (iNombreSA!=iNombreSAFinale)
			{
				MessageBox.Show("Il existe une ou plusieurs SA déclarées à la fois dans les SAC et/ou SAMT et/ou SA MIXTE, impossible de continuer","ZenvoNix");
				return false;
			}

			// COUNT(*) is never negative, so this test refuses exactly the case of an empty SAC
			// table.
			int iNombreSAC=Convert.ToInt32(OAccesBD.doREQ_SEL("SELECT COUNT(*) FROM SAC"));
			if (iNombreSAC<=0)
			{
				MessageBox.Show("Pour pouvoir générer les étapes comptables, vous devez avoir déclaré au moins une SAC\n","ZenvoNix");
				return false;
			}
			#endregion

			return true;
		}

		#endregion

		#region événements

		private void buttonParametrage_Click(object sender, System.EventArgs e)
		{
			// The identification dialog is modal. gereBoutons runs once it closes, so button
			// states follow the state object at that point.
			OIdentification.ShowDialog();
			gereBoutons();
		}
		private void buttonSAC_Click(object sender, System.EventArgs e)
		{
			// On every click afficheDataGrid is called before the modal ShowDialog. The other
			// section buttons below follow the same two-step pattern with their own dialog object.
			OSAC.afficheDataGrid();
			OSAC.ShowDialog();
		}
		private void buttonSAMT_Click(object sender, System.EventArgs e)
		{
			OSAMT.afficheDataGrid();
			OSAMT.ShowDialog();
		}
		private void buttonSAMIXTE_Click(object sender, System.EventArgs e)
		{
			OSAMXT.afficheDataGrid();
			OSAMXT.ShowDialog();
		}
		private void buttonConsExt_Click(object sender, System.EventArgs e)
		{
			OConsExternes.afficheDataGrid();
			OConsExternes.ShowDialog();
		}
		private void buttonLogistiqueMedicale_Click(object sender, System.EventArgs e)
		{
			OLogistiqueSI2.afficheDataGrid();
			OLogistiqueSI2.ShowDialog();
		}
		private void buttonMIG_Click(object sender, System.EventArgs e)
		{
			OMIG.afficheDataGrid();
			OMIG.ShowDialog();
		}
		private void buttonActivitesCliniques_Click(object sender, System.EventArgs e)
		{
			OActivitesCliniques.afficheDataGrid();
			OActivitesCliniques.ShowDialog();
		}
		private void buttonBudgetsAnnexes_Click(object sender, System.EventArgs e)
		{
			OBudgetsAnnexes.afficheDataGrid();
			OBudgetsAnnexes.ShowDialog();
		}
		#endregion

		/// <summary>
		/// Writes one line per row in the form code;type;label. Only SAC rows get a suffix, chosen
		/// from column 2 (type_hospit). Example: the row ("X1","Ward","1") with type SAC becomes
		/// "X1;SAC;Ward (HJ)".
		/// </summary>
		private void genereFichier(DataTable dt,string sFichier, string sType)
		{
			// The file is opened in append mode, so the three calls for SAC, SAMT and SAMX add up
			// in the same SA_ZENVONIX.TXT.
			StreamWriter SW=new StreamWriter(sFichier,true,Encoding.Default);
			// Every switch branch sets sComplement, so a suffix never carries over from one row to
			// the next.
			string sComplement="";
			
			
			for (int i=0;i<dt.Rows.Count;i++)
			{
				if (sType=="SAC")
				{
					// A type code outside 0..4 gets no suffix.
					switch(dt.Rows[i][2].ToString())
					{
						case "0":
							sComplement=" (HC)";
							break;
						case "1":
							sComplement=" (HJ)";
							break;
						case "2":
							sComplement=" (Séances)";
							break;
						case "3":
							sComplement=" (HS)";
							break;
						case "4":
							sComplement=" (H Indif.)";
							break;
						default:
							sComplement="";
							break;
					}
					SW.WriteLine(dt.Rows[i][0].ToString()+";"+sType+";"+dt.Rows[i][1].ToString()+sComplement);
				}
				else
				{
					// For SAMT and SAMX only columns 0 and 1 are read, because their queries
					// select just code and libelle_saisi.
					SW.WriteLine(dt.Rows[i][0].ToString()+";"+sType+";"+dt.Rows[i][1].ToString());
				}
			}
			// Closing flushes the writer. Without it, buffered lines could be missing from the
			// file when it is hashed or zipped.
			SW.Close();

		}
		/// <summary>
		/// Appends SAC, SAMT and SAMXT rows into one text file, hashes it into a manifest, writes a
		/// Data.TXT summary, zips the three files with sPassword and then deletes the plain copies.
		/// </summary>
		private void buttonExportZenvoNix_Click(object sender, System.EventArgs e)
		{
			DataTable dt;
			StreamWriter SW;

			dt=OAccesBD.doREQ_SEL_DT("SELECT code,libelle_saisi,type_hospit FROM SAC","SAC");
			genereFichier(dt,Etat.sRepExportAramis+"SA_ZENVONIX.TXT","SAC");

			dt=OAccesBD.doREQ_SEL_DT("SELECT code,libelle_saisi FROM SAMT","SAMT");
			genereFichier(dt,Etat.sRepExportAramis+"SA_ZENVONIX.TXT","SAMT");

			dt=OAccesBD.doREQ_SEL_DT("SELECT code,libelle_saisi FROM SAMXT","SAMXT");
			// The label written for SAMXT rows is "SAMX", not the table name.
			genereFichier(dt,Etat.sRepExportAramis+"SA_ZENVONIX.TXT","SAMX");

			// The hash is taken only after all three appends, so it covers the complete file.
			// Writing to the file after this line would make the manifest disagree with the zipped
			// content.
			string sHashChain=ControlIntegrite.CalculHashFile(Etat.sRepExportAramis+"SA_ZENVONIX.TXT");

			SW=new StreamWriter(Etat.sRepExportAramis+"manifeste.mnf",false,Encoding.Default);
			SW.WriteLine(sHashChain);
			SW.Close();
			
			dt=OAccesBD.doREQ_SEL_DT("SELECT * FROM IDENTIFICATION","IDENTIFICATION");
			SW=new StreamWriter(Etat.sRepExportAramis+"Data.TXT",false,Encoding.Default);
			// The date parts are concatenated without padding, so minute 7 is written as "7", not
			// "07".
			SW.WriteLine(System.DateTime.Now.Day.ToString()+"/"+System.DateTime.Now.Month.ToString()+"/"+System.DateTime.Now.Year.ToString()+" à "+System.DateTime.Now.Hour.ToString()+"h"+System.DateTime.Now.Minute.ToString());
			// Here the columns come from SELECT * and are read by position. Indexes 0, 1, 3 and 5
			// therefore follow the table's physical column order, unlike chargeEtat, which names
			// its columns.
			SW.WriteLine(dt.Rows[0][0].ToString());
			SW.WriteLine(dt.Rows[0][1].ToString());
			if (dt.Rows[0][3].ToString()=="oui")
			{
				SW.WriteLine("partiel");
			}
			else
			{
				SW.WriteLine("complet");
			}
			if (dt.Rows[0][5].ToString()=="oui")
			{
				SW.WriteLine("public");
			}
			else
			{
				SW.WriteLine("prive");
			}

			SW.Close();
			// These three paths are exactly the files zipped and deleted below.
			string[] tFichiers={Etat.sRepExportAramis+"manifeste.mnf"
							  ,Etat.sRepExportAramis+"SA_ZENVONIX.TXT"
							  ,Etat.sRepExportAramis+"Data.TXT"};
			
			// The zip is built before the plain files are deleted. Deleting SA_ZENVONIX.TXT keeps
			// the next export from appending to old content.
			oZipLib.ZipFiles(tFichiers,Etat.sRepExportAramis+"SA_ZENVONIX.ZIP",sPassword);
			File.Delete(Etat.sRepExportAramis+"manifeste.mnf");
			File.Delete(Etat.sRepExportAramis+"SA_ZENVONIX.TXT");
			File.Delete(Etat.sRepExportAramis+"Data.TXT");
			MessageBox.Show("Le fichier SA_ZENVONIX.ZIP a été généré dans le répertoire "+Etat.sRepExportAramis,"ZenvoNix");

		}

		/// <summary>
		/// Clears the output folder, opens the workbook and reads its version cell. It then exports
		/// 16 named sheets, one after another, to text files, closes Excel, and packs those files
		/// plus a copy of the workbook into an archive. Finally it locates the external program,
		/// writes the archive path into its ini file and starts it.
		/// </summary>
		private void buttonAjoutePOP_Click(object sender, System.EventArgs e)
		{
			// Default install folder. It is replaced below when the user picks another folder.
			string sPathEPOP = "C:\\Program Files\\e-POP\\";
			// bdef is one shared instance. Each failed sheet step closes Excel and then throws it,
			// and the outer catch recognises it by reference so it does not close Excel a second
			// time.
			Exception bdef=new Exception("Problème de synchronisation entre votre classeur et vos données paramètrées");
			
			try
			{
				this.Cursor=Cursors.WaitCursor;
				#region préparartion de l'espace de travail
				if (Directory.Exists(Etat.sRepEpmsi))
				{
					// Recursive delete removes every file left by a previous run, so only this
					// run's files end up in the output folder.
					Directory.Delete(Etat.sRepEpmsi,true);
				}
				Directory.CreateDirectory(Etat.sRepEpmsi);
				#endregion

				#region ouverture du fichier Excel
				
				DataTable dt=OAccesBD.doREQ_SEL_DT("SELECT finess FROM IDENTIFICATION","IDENTIFICATION");
				// The prefix is the finess followed by a fixed suffix. Every output file name
				// below starts with it.
				string sPrefixe=dt.Rows[0][0]+".2007.12.";

				excelApp = new Excel.ApplicationClass();
				
				Excel._Workbook wb = excelApp.Workbooks.Open(Etat.sRepTravail+"\\"+"Etapes comptables V4.xls"						
					, M, M, M, M, M
					, M, M, M, M, M
					, M, M, M, M);
				
				Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase II Saisie PCS"];
				// Cell row 3, column 3 of this sheet holds the version text. sSignatureApplication
				// is the same text with the dots removed; for example "4.2.1" gives "421".
				Excel.Range rg=feuille.get_Range(feuille.Cells[3,3],feuille.Cells[3,3]);	

				string sClasseurVersion=rg.Text.ToString();
				string sSignatureApplication=rg.Text.ToString().Replace(".","");
				#endregion
				
				#region   génération du fichier SAC-rr-xx.txt
				
				feuille = (Excel._Worksheet)wb.Sheets["SAC_RESID"];
				statusBar1.Text="Génération du fichier SAC_RESID";
				// Each step exports one sheet to temp.txt inside sRepEpmsi and, on success,
				// RemplaceSeparateur writes the final prefixed file from it. Every step reuses the
				// same temp.txt name, so each conversion must run before the next sheet is
				// exported.
				if (Fichiers.SAC_RESID("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"SAC_RESID");

				}
				else
				{
					// On a false result the status shows the failure and Excel is closed before
					// bdef is thrown.
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["SAC_CD"];
				statusBar1.Text="Génération du fichier SAC_CD";
				if (Fichiers.SAC_CD("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"SAC_CD");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}

				feuille = (Excel._Worksheet)wb.Sheets["MXT_RESID"];
				statusBar1.Text="Génération du fichier MXT_RESID";
				if (Fichiers.MXT_RESID("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"MXT_RESID");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}

				feuille = (Excel._Worksheet)wb.Sheets["MXT_CD"];
				statusBar1.Text="Génération du fichier MXT_CD";
				if (Fichiers.MXT_CD("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"MXT_CD");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["MT_RESID"];
				statusBar1.Text="Génération du fichier MT_RESID";
				if (Fichiers.MT_RESID("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"MT_RESID");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}

				feuille = (Excel._Worksheet)wb.Sheets["MT_CD"];
				statusBar1.Text="Génération du fichier MT_CD";
				if (Fichiers.MT_CD("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"MT_CD");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}

				feuille = (Excel._Worksheet)wb.Sheets["LM"];
				statusBar1.Text="Génération du fichier LM";
				if (Fichiers.LM("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"LM");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}

				feuille = (Excel._Worksheet)wb.Sheets["LGG"];
				statusBar1.Text="Génération du fichier LGG";
				if (Fichiers.LGG("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"LGG");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["AA"];
				statusBar1.Text="Génération du fichier AA";
				if (Fichiers.AA("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"AA");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["PHASE5"];
				statusBar1.Text="Génération du fichier PHASE5";
				if (Fichiers.PHASE5("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"PHASE5");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["MIG"];
				statusBar1.Text="Génération du fichier MIG";
				if (Fichiers.MIG("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"MIG");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["CD_COMPTA"];
				statusBar1.Text="Génération du fichier CD_COMPTA";
				if (Fichiers.CD_COMPTA("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"CD_COMPTA");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["CNI"];
				statusBar1.Text="Génération du fichier CNI";
				if (Fichiers.CNI("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"CNI");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["PND"];
				statusBar1.Text="Génération du fichier PND";
				if (Fichiers.PND("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"PND");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["CTCAP"];
				statusBar1.Text="Génération du fichier CTCAP";
				if (Fichiers.CTCAP("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"CTCAP");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}
				
				feuille = (Excel._Worksheet)wb.Sheets["TXCHARGES"];
				statusBar1.Text="Génération du fichier TXCHARGES";
				// Last of the 16 sheet steps. The file names produced here must match the
				// ajoutFichier list further down.
				if (Fichiers.TXCHARGES("temp.txt",feuille,Etat.sRepEpmsi,OAccesBD))
				{
					Fichiers.RemplaceSeparateur(Etat.sRepEpmsi+"temp.txt",Etat.sRepEpmsi+sPrefixe+"TXCHARGES");
				}
				else
				{
					statusBar1.Text="Génération impossible";
					excelApp.Workbooks.Close();
					excelApp.Quit(); 
					throw bdef;
				}

				excelApp.Workbooks.Close();
				excelApp.Quit(); 
				// temp.txt is removed after the final conversion, leaving only the 16 prefixed
				// files in the folder.
				File.Delete(Etat.sRepEpmsi+"temp.txt");

				statusBar1.Text="Génération des fichiers réussie";

				#endregion

				#region mettre l'archive en place
				statusBar1.Text="Préparation de l'archive pour e-POP";
				// The archive receives 17 files: the workbook copy plus the 16 sheet exports. The
				// properties set below describe it.
				ePOPArchive OePOPArchive=new ePOPArchive();

				// The copy is taken from disk after Excel has closed, so it holds the workbook as
				// last saved. Overwrite is true, so a previous copy is replaced.
				File.Copy(Etat.sRepTravail+"\\"+"Etapes comptables V4.xls", Etat.sRepEpmsi+sPrefixe+"EC.XLS", true);
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"EC.XLS");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"SAC_RESID");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"SAC_CD");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"MXT_RESID");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"MXT_CD");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"MT_RESID");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"MT_CD");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"LM");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"LGG");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"AA");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"PHASE5");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"MIG");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"CD_COMPTA");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"CNI");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"PND");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"CTCAP");
				OePOPArchive.ajoutFichier(Etat.sRepEpmsi+sPrefixe+"TXCHARGES");
				OePOPArchive.Annee="2007";
				OePOPArchive.ApplicationCible="enc";
				OePOPArchive.ApplicationGeneratrice="ZenvoNix 1.3.0";
				OePOPArchive.ArchiveFilePath=Etat.sRepTravail+"zenvonix.zip";
				OePOPArchive.ChampPMSI="mco";
				// Statut follows bPublic: "dgf" when true, "oqn" otherwise.
				if (OEtat.bPublic)
				{
					OePOPArchive.Statut="dgf";
				}
				else
				{
					OePOPArchive.Statut="oqn";
				}
				OePOPArchive.Finess=OEtat.sFiness;
				OePOPArchive.Periode="12";
				OePOPArchive.TypeArchive="arc";
				// The current tick count makes each run's archive id distinct.
				OePOPArchive.ArchiveID = System.DateTime.Now.Ticks + ".arc";
				OePOPArchive.DatafileName = "Data.zip";
				OePOPArchive.Commentaire = "Version du classeur : "+sClasseurVersion;

				// These installed files feed the signature computed below. If one is absent, or
				// the archive cannot be built, the catch reports a missing file and returns
				// without launching anything.
				string[] tfichiers={AppDomain.CurrentDomain.BaseDirectory+"\\atihutils.dll"
									,AppDomain.CurrentDomain.BaseDirectory+"\\ZenvoNix.exe"
									,AppDomain.CurrentDomain.BaseDirectory+"\\fmt\\sac.fmt"
									,AppDomain.CurrentDomain.BaseDirectory+"\\fmt\\samt.fmt"
									,AppDomain.CurrentDomain.BaseDirectory+"\\fmt\\samxt.fmt"
									,AppDomain.CurrentDomain.BaseDirectory+"\\ZipLib.dll"
									,AppDomain.CurrentDomain.BaseDirectory+"\\QUATEVIAZipLib64.dll"
									,AppDomain.CurrentDomain.BaseDirectory+"\\ControlIntegrite.dll"
									,AppDomain.CurrentDomain.BaseDirectory+"\\GestionArchivePOP.dll"
									,AppDomain.CurrentDomain.BaseDirectory+"\\ZipLib64.dll"

								   };
				try 
				{
					// The signature is the computed value from the file list followed by the
					// version text without its dots.
					OePOPArchive.SignatureApplicationGeneratrice =  ControlIntegrite.CalculVersion(tfichiers) + sSignatureApplication;
					OePOPArchive.construitArchive();
				}
				catch
				{
					MessageBox.Show("Un fichier de l'application ZenvoNix est absent. Vous devez réinstaller le logiciel.","Avertissement",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					this.Cursor=Cursors.Default;
                    return;
                
				}

				#endregion

				#region appel du programme e-POP
				
				statusBar1.Text="Lancement d'e-POP";

				FileInfo OfichierEpop = new FileInfo(sPathEPOP+"\\"+"e-POP.exe");
                
				// When the executable is not in the default folder, the user picks one through the
				// explorer dialog. Cancel stops here. OK rebuilds the path and checks the
				// executable again.
				if (!OfichierEpop.Exists)
				{
					MessageBox.Show("L'application e-POP ne se trouve pas dans le répertoire par défaut","Avertissement",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					switch (OExplorateur.ShowDialog())
					{
						case DialogResult.Cancel:
							OExplorateur.Hide();
							this.Cursor=Cursors.Default;
							return;
						case DialogResult.OK:
							sPathEPOP=OExplorateur.sGetChemin()+"\\";
							// A separator is appended and then everything from the last separator
							// is dropped. "D:\Tools" becomes "D:\Tools\" and then "D:\Tools"
							// again; "D:\Tools\" becomes "D:\Tools\\" and then "D:\Tools\".
							sPathEPOP=sPathEPOP.Substring(0,sPathEPOP.LastIndexOf("\\"));
							FileInfo OfichierEpop2 = new FileInfo(sPathEPOP+"\\"+"e-POP.exe");

							if (!OfichierEpop2.Exists)
							{
								MessageBox.Show("L'application e-POP ne se trouve pas dans ce répertoire","Avertissement",MessageBoxButtons.OK,MessageBoxIcon.Warning);
								this.Cursor=Cursors.Default;
								return;
							}
							break;
					}

				}
				IniFile INI=new IniFile(sPathEPOP+"\\"+"epop.ini");
				// The archive path goes into key nomfic of section export in epop.ini in the
				// executable's folder. It is written before Process.Start.
				INI.IniWriteValue("export","nomfic",Etat.sRepTravail+"zenvonix.zip");
				try
				{
					// Process.Start does not wait, so the method finishes while the started
					// program is still running.
					Process.Start(sPathEPOP+"\\"+"e-POP.exe");
				}
				catch
				{
					MessageBox.Show("Impossible d'ouvrir l'application e-POP","Avertissement",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					statusBar1.Text="Problème rencontré avec e-POP";
					this.Cursor=Cursors.Default;
					return;
				}

				statusBar1.Text="";

				this.Cursor=Cursors.Default;

			}
			catch(Exception ErrGenerale)
			{
				// A missing sheet or a failing step closes Excel here; a step that throws bdef has
				// closed it already.
				if (excelApp!=null && ErrGenerale!=bdef)
				{
					excelApp.Workbooks.Close();
					excelApp.Quit();
				}
				this.Cursor=Cursors.Default;
				MessageBox.Show(ErrGenerale.Message);
			}
			#endregion
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Opens the manual through the shell, which uses the program associated with PDF
			// files.
			Process.Start(Etat.sPathApplication+"\\doc\\Manuel.pdf");
		}

		#region uselesscode
		/// <summary>
		/// Saves the workbook, kills the process whose id is in ProcessExcel and then resets that
		/// field to -1.
		/// </summary>
		private void BeforeBookClose(Excel.Workbook Wb)
		{
			Wb.Save();
			Process.GetProcessById(ProcessExcel).Kill();
			ProcessExcel=-1;
		}
		/// <summary>
		/// Returns the id of a process present in the "after" array but not in the "before" array;
		/// when several are new, the last one in "after" wins, and -1 means none. If "before" is
		/// empty and "after" holds exactly one, that one is returned directly. Example: before
		/// {10,12} and after {10,12,15} give 15.
		/// </summary>
		private int GetProcessId(Process[] ExcelProcessesBefore, Process[] ExcelProcessesAfter)
		{
			bool bTrouve=false;
			int iProcess=-1;

			if ((ExcelProcessesBefore.Length==0)&&(ExcelProcessesAfter.Length==1))
			{
				iProcess=ExcelProcessesAfter[0].Id;
			}
			else
			{
				foreach(Process elExcelProcessA in ExcelProcessesAfter)
				{
					bTrouve=true;
					foreach (Process elExcelProcessB in ExcelProcessesBefore)
					{
						if (elExcelProcessA.Id==elExcelProcessB.Id) bTrouve=false;
					}
					if (bTrouve)
					{
						iProcess=elExcelProcessA.Id;
					}
				}
			}
			return iProcess;
		}
		#endregion

		#region remplissage classeur
		/// <summary>
		/// Opens the workbook in the working folder and runs the seven sheet-level steps. It then
		/// aligns the SA columns of phases III, IV and VI with the tables, hides unused columns and
		/// rows, and saves the workbook in place. Each helper unprotects and reprotects its own
		/// sheet.
		/// </summary>
		private void construitClasseur()
		{
			#region construction du classeur
			try
			{
				this.Cursor=Cursors.WaitCursor;
				statusBar1.Text="Génération du classeur";

				excelApp = new Excel.ApplicationClass();

				// The fifteen Missing values leave every optional Open parameter at Excel's
				// default.
				Excel._Workbook wb = excelApp.Workbooks.Open(Etat.sRepTravail+"\\"+"Etapes comptables V4.xls"
					, M, M, M, M, M
					, M, M, M, M, M
					, M, M, M, M);

				ClasseurDonneesAdministratives(wb);
				ClasseurSaisiePCS(wb);
				ClasseurRetraitementsPCS(wb);
				ClasseurAffectationsMIG(wb);
				ClasseurAffectationsHorsMIG(wb);
				ClasseurPhaseIV(wb);
				ClasseurPhaseVI(wb);

				// Column 9 of the model sheet, rows 8 to 500, is the model of every SA column;
				// column 12 stays the model of the platform column (ClasseurAffectationsHorsMIG).
				Excel._Worksheet feuilleModele = (Excel._Worksheet)wb.Sheets["Modèle Phase III"];
				Excel.Range modele = feuilleModele.get_Range(feuilleModele.Cells[8,9],feuilleModele.Cells[500,9]);

				// The column blocks are passed first, then the rows 8 to 500.
				Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase III Affectations hors MIG"];
				// SAC spans columns 9 to 108 (100 columns), SAMT 116 to 195 (80) and SAMXT 197 to
				// 216 (20). These match the 100, 80 and 20 limits used in
				// ClasseurDonneesAdministratives.
				UpdateFeuille(feuille,modele,"SAC","code,libelle_saisi",9,108,8,500);
				UpdateFeuille(feuille,modele,"SAMT","code,libelle_saisi",116,195,8,500);
				UpdateFeuille(feuille,modele,"SAMXT","code,libelle_saisi",197,216,8,500);

				Excel._Worksheet feuillePhaseIV = (Excel._Worksheet)wb.Sheets["Phase IV"];
				// Phase IV uses the same widths shifted 3 columns left. The last argument, 10, is
				// the first data row moved by UpdateFeuilleDeplacementColonnes.
				UpdateFeuilleDeplacementColonnes(feuillePhaseIV,modele,"SAC","code,libelle_saisi",6,105,8,500,10);
				UpdateFeuilleDeplacementColonnes(feuillePhaseIV,modele,"SAMT","code,libelle_saisi",113,192,8,500,10);
				UpdateFeuilleDeplacementColonnes(feuillePhaseIV,modele,"SAMXT","code,libelle_saisi",194,213,8,500,10);

				Excel._Worksheet feuillePhaseVI = (Excel._Worksheet)wb.Sheets["Phase VI"];
				// Phase VI is shifted 2 columns left of Phase III, again with data starting at row
				// 10.
				UpdateFeuilleDeplacementColonnes(feuillePhaseVI,modele,"SAC","code,libelle_saisi",7,106,8,500,10);
				UpdateFeuilleDeplacementColonnes(feuillePhaseVI,modele,"SAMT","code,libelle_saisi",114,193,8,500,10);
				UpdateFeuilleDeplacementColonnes(feuillePhaseVI,modele,"SAMXT","code,libelle_saisi",195,214,8,500,10);

				// Hiding runs after all columns have been moved, so the counts it reads match the
				// final layout.
				MasquerColonnesPhaseIV(feuillePhaseIV);
				MasqueLignesDonneesPhaseV((Excel._Worksheet)wb.Sheets["Phase V"]);
				MasquerColonnesPhaseVI(feuillePhaseVI);
				MasqueLignesDonneesPhaseVIIa((Excel._Worksheet)wb.Sheets["Phase VIIa"]);
				MasqueLignesDonneesPhaseVIIb((Excel._Worksheet)wb.Sheets["Phase VIIb"]);

				// The workbook is saved where it was opened and left to the user.
				wb.Save();
				excelApp.Workbooks.Close();
				excelApp.Quit();

				statusBar1.Text="Génération du classeur réussie";
				this.Cursor=Cursors.Default;
				// The message is shown only after Excel has quit and the cursor has been restored.
				MessageBox.Show("Le classeur Etapes comptables V4.xls a été généré dans le répertoire "+Etat.sRepTravail,"ZenvoNix");
			}
			catch(Exception ErrGenerale)
			{
				// Excel is closed on a failure too, as on success.
				excelApp.Workbooks.Close();
				excelApp.Quit();
				statusBar1.Text="Génération impossible";
				this.Cursor=Cursors.Default;
				MessageBox.Show(ErrGenerale.Message);
			}
			#endregion
		}
		/// <summary>
		/// Writes each SAC row into column i+5, each SAMT row into column i+105 and each SAMXT row
		/// into column i+185. It then clears and hides the columns past the last row of each block.
		/// All of columns 5 to 204, rows 8 to 33, are unhidden first, so a previous run's hiding
		/// does not remain.
		/// </summary>
		private void ClasseurDonneesAdministratives(Excel._Workbook wb)
		{
			#region données administratives
			
			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Données administratives"];
			feuille.Unprotect(sPassword);
			ExcelPerso.DemasquerColonnes(feuille,8,33,5,204);
			DataTable dt;
			dt=OAccesBD.doREQ_SEL_DT("SELECT * FROM SAC","SAC");

			for (int i=0;i<dt.Rows.Count;i++)
			{
				
				// Column indexes come from SELECT *, so they follow the table's physical column
				// order.
				feuille.Cells[12,i+5]=dt.Rows[i][6].ToString();
				// Decimal values are written as text with '.' replaced by ','; for example "12.5"
				// becomes "12,5".
				feuille.Cells[15,i+5]=dt.Rows[i][7].ToString().Replace('.',',');
				feuille.Cells[16,i+5]=dt.Rows[i][8].ToString().Replace('.',',');
				feuille.Cells[17,i+5]=dt.Rows[i][9].ToString().Replace('.',',');
				feuille.Cells[20,i+5]=dt.Rows[i][5].ToString();
				// Row 21 holds the integer sum of columns 3 and 4; for example 10 and 4 give "14".
				// Text that is not an integer, including an empty string, makes Convert.ToInt32
				// throw, and the error reaches construitClasseur's catch.
				feuille.Cells[21,i+5]=(Convert.ToInt32(dt.Rows[i][3].ToString())+Convert.ToInt32(dt.Rows[i][4].ToString())).ToString();
				feuille.Cells[22,i+5]=dt.Rows[i][4].ToString();

			}
			// With fewer than 100 SAC rows, rows 12 to 22 are cleared and hidden from the first
			// unused column to 104. For example, 3 rows clear and hide columns 8 to 104; exactly
			// 100 rows leave nothing hidden.
			if (dt.Rows.Count<100)
			{
				ExcelPerso.EffaceZone(feuille,12,22,dt.Rows.Count+5,104);
				ExcelPerso.MasquerColonnes(feuille,10,33,dt.Rows.Count+5,104);
			}

			dt=OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMT","SAMT");

			for (int i=0;i<dt.Rows.Count;i++)
			{
				feuille.Cells[15,i+105]=dt.Rows[i][12].ToString().Replace('.',',');
				feuille.Cells[16,i+105]=dt.Rows[i][13].ToString().Replace('.',',');
				feuille.Cells[17,i+105]=dt.Rows[i][14].ToString().Replace('.',',');
				feuille.Cells[23,i+105]=dt.Rows[i][2].ToString();
				feuille.Cells[25,i+105]=dt.Rows[i][3].ToString();
				feuille.Cells[26,i+105]=dt.Rows[i][4].ToString();
				feuille.Cells[27,i+105]=dt.Rows[i][5].ToString();
				feuille.Cells[28,i+105]=dt.Rows[i][6].ToString();
				feuille.Cells[29,i+105]=dt.Rows[i][7].ToString();
				feuille.Cells[30,i+105]=dt.Rows[i][8].ToString();
				feuille.Cells[31,i+105]=dt.Rows[i][9].ToString();
				feuille.Cells[32,i+105]=dt.Rows[i][10].ToString();
				feuille.Cells[33,i+105]=dt.Rows[i][11].ToString();
			}
			// The SAMT block is columns 105 to 184, 80 columns in all; with 2 rows, columns 107 to
			// 184 are cleared and hidden.
			if (dt.Rows.Count<80)
			{
				ExcelPerso.EffaceZone(feuille,12,33,dt.Rows.Count+105,184);
				ExcelPerso.MasquerColonnes(feuille,10,33,dt.Rows.Count+105,184);
			}

			dt=OAccesBD.doREQ_SEL_DT("SELECT * FROM SAMXT","SAMXT");

			for (int i=0;i<dt.Rows.Count;i++)
			{
				feuille.Cells[12,i+185]=dt.Rows[i][6].ToString();
				feuille.Cells[15,i+185]=dt.Rows[i][7].ToString().Replace('.',',');
				feuille.Cells[16,i+185]=dt.Rows[i][8].ToString().Replace('.',',');
				feuille.Cells[17,i+185]=dt.Rows[i][9].ToString().Replace('.',',');
				feuille.Cells[20,i+185]=dt.Rows[i][5].ToString();
				feuille.Cells[21,i+185]=dt.Rows[i][4].ToString();
				feuille.Cells[23,i+185]=dt.Rows[i][2].ToString();
				feuille.Cells[24,i+185]=dt.Rows[i][3].ToString();
			}
			// The SAMXT block is columns 185 to 204, 20 columns in all.
			if (dt.Rows.Count<20)
			{
				ExcelPerso.EffaceZone(feuille,12,24,dt.Rows.Count+185,204);
				ExcelPerso.MasquerColonnes(feuille,10,33,dt.Rows.Count+185,204);
			}

			

			
			// Selects a starting cell, then reprotects with the same password. The value in the
			// AllowFiltering position is read from the sheet's own Protection setting.
			PositionneAuto(feuille,10,5);
			feuille.Protect(sPassword, M, M, M, M, M, M
						, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		private void ClasseurSaisiePCS(Excel._Workbook wb)
		{
			#region saisie PCS

			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase II Saisie PCS"];
			feuille.Unprotect(sPassword);
			// Row 4 gets the finess and company name from the loaded state. Row 5 gets the status
			// text and the partial-establishment text.
			feuille.Cells[4,2]=OEtat.sFiness;
			feuille.Cells[4,3]=OEtat.sRaisonSociale;
			if (OEtat.bPublic)
			{
				feuille.Cells[5,2]="ex-DGF";
			}
			else
			{
				feuille.Cells[5,2]="ex-OQN";
			}
			if (OEtat.bPartiel)
			{
				feuille.Cells[5,3]="Etablissement partiel";
			}
			else
			{
				feuille.Cells[5,3]="";
			}
			PositionneAuto(feuille,8,1);
			feuille.Protect(sPassword, M, M, M, M, M, M
						, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		private void ClasseurRetraitementsPCS(Excel._Workbook wb)
		{
			#region retraitemenst PCS
			
			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase II Retraitements PCS"];
			feuille.Unprotect(sPassword);
			// Public and private establishments hide different row blocks: rows 24 to 50 for
			// public, rows 7 to 23 for private. Each branch also blanks cells that belong to the
			// other case.
			if (OEtat.bPublic)
			{
				ExcelPerso.MasquerLignes(feuille,24,50,1,7);
				ExcelPerso.EffaceZone(feuille,30,38,5,5);
				ExcelPerso.EffaceZone(feuille,45,47,7,7);
			}
			else
			{
				ExcelPerso.MasquerLignes(feuille,7,23,1,7);
				feuille.Cells[10,4]="";
				feuille.Cells[14,2]="";
				feuille.Cells[16,2]="";
				feuille.Cells[18,2]="";
				feuille.Cells[19,6]="";
			}
			PositionneAuto(feuille,6,1);
			feuille.Protect(sPassword, M, M, M, M, M, M
							, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		private void ClasseurAffectationsMIG(Excel._Workbook wb)
		{
			#region Affectation MIG

			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase III Affectations MIG"];
			feuille.Unprotect(sPassword );
			// For a non-public establishment only row 42 is hidden.
			if (!OEtat.bPublic)
			{
				ExcelPerso.MasquerLignes(feuille,42,42,1,1);
			}
			PositionneAuto(feuille,7,1);
			feuille.Protect(sPassword, M, M, M, M, M, M
				, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		private void ClasseurAffectationsHorsMIG(Excel._Workbook wb)
		{

			#region Affectations hors MIG
			
			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase III Affectations hors MIG"];
			Excel._Worksheet feuilleModele = (Excel._Worksheet)wb.Sheets["Modèle Phase III"];

			feuille.Unprotect(sPassword );
			Excel.Range colonnePlateau = feuille.get_Range(feuille.Cells[8,196],feuille.Cells[500,196]);
			Excel.Range modelePlateau = feuilleModele.get_Range(feuilleModele.Cells[8,12],feuilleModele.Cells[500,12]);
			
			// With the platform flag, column 196 is unhidden and receives the model column 12
			// through CopieModele. Without it, the column is hidden and overwritten from the same
			// model through CopieTout.
			if (OEtat.bPlateauMedTec)
			{
				ExcelPerso.DemasquerColonnes(feuille,8,500,196,196);
				ExcelPerso.CopieModele(modelePlateau,colonnePlateau);
			}
			else
			{
				ExcelPerso.MasquerColonnes(feuille,8,500,196,196);
				ExcelPerso.CopieTout(modelePlateau,colonnePlateau);
			}
			
			if (!OEtat.bPublic)
			{
				ExcelPerso.MasquerLignes(feuille,42,42,1,1);
			}

			PositionneAuto(feuille,7,1);
			feuille.Protect(sPassword, M, M, M, M, M, M
				, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		private void ClasseurPhaseIV(Excel._Workbook wb)
		{
			#region Phase IV
			
			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase IV"];
			feuille.Unprotect(sPassword);


			// The platform column is 193 here, 194 in Phase VI and 196 in Phase III.
			if (OEtat.bPlateauMedTec)
			{
				ExcelPerso.DemasquerColonnes(feuille,8,500,193,193);
			}
			else
			{
				ExcelPerso.MasquerColonnes(feuille,8,500,193,193);
			}

			PositionneAuto(feuille,18,1);
			feuille.Protect(sPassword, M, M, M, M, M, M
							, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		private void ClasseurPhaseVI(Excel._Workbook wb)
		{
			#region Phase VI
			
			Excel._Worksheet feuille = (Excel._Worksheet)wb.Sheets["Phase VI"];
			feuille.Unprotect(sPassword);

			if (OEtat.bPlateauMedTec)
			{
				ExcelPerso.DemasquerColonnes(feuille,8,500,194,194);
			}
			else
			{
				ExcelPerso.MasquerColonnes(feuille,8,500,194,194);
			}

			// Row 92 is hidden only for a non-public establishment.
			if (!OEtat.bPublic)
			{
				ExcelPerso.MasquerLignes(feuille,92,92,1,1);
			}

			PositionneAuto(feuille,12,1);
			feuille.Protect(sPassword, M, M, M, M, M, M
							, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		/// <summary>
		/// Aligns the header columns with the table's codes. A column whose row-9 code matches a
		/// table code gets its row-8 label refreshed. A column with an unknown code is removed by
		/// shifting the columns after it to the left. Codes not yet on the sheet are added at the
		/// first empty column from the model, and the columns left over are hidden.
		/// </summary>
		private void UpdateFeuille(Excel._Worksheet feuille,Excel.Range modele,string sTable, string sChamps,int iDebutColonne,int iFinColonne,int iDebutLigne,int iFinLigne)
		{
			feuille.Unprotect(sPassword );
			Excel.Range plageSource;
			Excel.Range plageDestination;

			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT "+sChamps+" FROM "+sTable,sTable);
			DataColumn [] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = dt.Columns[0];
            // The code column becomes the primary key so that Rows.Find can look up labels below.
            // Setting it throws if a code is repeated; autoriseSaisie refuses repeated codes
            // before this point.
            dt.PrimaryKey = PrimaryKeyColumns;
			// liste starts with every table code. Codes found on the sheet are removed from it, so
			// it ends with the codes that still need a column.
			System.Collections.ArrayList liste= new System.Collections.ArrayList(dt.Rows.Count);

			for (int i=0;i<dt.Rows.Count;i++)
			{
				liste.Add(dt.Rows[i][0]);
			}

		
				
			ExcelPerso.DemasquerColonnes(feuille,8,500,iDebutColonne,iFinColonne);

			// Scans the header columns from iDebutColonne to iFinColonne. Row 9 holds the section
			// code and row 8 its label.
			// The scan stops at the first column whose code cell shows empty text.
			for (int i=iDebutColonne;i<=iFinColonne;i++)
			{
				bool bfind=false;
				if (((feuille.get_Range(feuille.Cells[9,i],feuille.Cells[9,i])).Text).ToString()=="")
				{
					break;
				}

				for (int j=0;j<dt.Rows.Count;j++)
				{
					if (((feuille.get_Range(feuille.Cells[9,i],feuille.Cells[9,i])).Text).ToString()==dt.Rows[j][0].ToString())
					{
						bfind=true;
						
						feuille.Cells[8,i]=dt.Rows[j][1].ToString();

						// ArrayList.Remove removes the first element equal to the code, so a code
						// found on the sheet is not added a second time.
						liste.Remove(dt.Rows[j][0]);
						break;
					}
				}
				if (!bfind)
				{
					if (i!=iFinColonne)
					{
						// Columns i+1 to iFinColonne, rows iDebutLigne to iFinLigne (including the
						// code and label rows), are copied one column left, and the last column is
						// emptied. i-- makes the loop re-check column i, which now holds the next
						// code. Example: A, X, B in columns 9, 10 and 11 with X unknown gives B in
						// column 10 and column 11 emptied.
						plageSource=feuille.get_Range(feuille.Cells[iDebutLigne,i+1],feuille.Cells[iFinLigne,iFinColonne]);
						plageDestination=feuille.get_Range(feuille.Cells[iDebutLigne,i],feuille.Cells[iFinLigne,iFinColonne-1]);
						ExcelPerso.CopieTout(plageSource,plageDestination);
						plageDestination=feuille.get_Range(feuille.Cells[iDebutLigne,iFinColonne],feuille.Cells[iFinLigne,iFinColonne]);
						plageDestination.ClearContents();	
						i--;
					}
					else
					{
						plageDestination=feuille.get_Range(feuille.Cells[iDebutLigne,iFinColonne],feuille.Cells[iFinLigne,iFinColonne]);
						plageDestination.ClearContents();	
					}
				}
			}
		
			if (liste.Count!=0)
			{
				// Counts the filled code cells from iDebutColonne. With columns 9 to 11 filled,
				// new codes start at column 12.
				int iPremiereColonneVide=iDebutColonne;
				for (int i=iDebutColonne;i<=iFinColonne;i++)
				{
					if (((feuille.get_Range(feuille.Cells[9,i],feuille.Cells[9,i])).Text).ToString()=="")
					{
						break;
					}
					iPremiereColonneVide++;
				}

				for (int i=0;i<liste.Count;i++)
				{
					plageDestination=feuille.get_Range(feuille.Cells[iDebutLigne,iPremiereColonneVide+i],feuille.Cells[iFinLigne,iPremiereColonneVide+i]);
					ExcelPerso.CopieTout(modele,plageDestination);
					// Row 8 gets the label found through the primary key, and row 9 gets the code
					// itself.
					feuille.Cells[8,iPremiereColonneVide+i]=dt.Rows.Find(liste[i].ToString())[1].ToString();
					feuille.Cells[9,iPremiereColonneVide+i]=liste[i].ToString();
				}
			}
			// Once the table's codes fill the leading columns, the unused columns from
			// dt.Rows.Count+iDebutColonne to iFinColonne are hidden. Example: with 3 codes and columns
			// 10..59, columns 13..59 are hidden.
			if (dt.Rows.Count!=iFinColonne-iDebutColonne+1)
			{
				ExcelPerso.MasquerColonnes(feuille,8,500,dt.Rows.Count+iDebutColonne,iFinColonne);
			}
			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
		}
		/// <summary>
		/// Moves the columns whose row-9 code is still in the table to the left, keeping their
		/// order, and copies only the rows from iDebutLigneDonnées down. It then applies the model
		/// to the first dt.Rows.Count columns, resets the columns after the moved ones from the
		/// model, and hides the unused ones. Example: codes A, X and B in columns 6 to 8 with the
		/// table {A,B} leave A in 6 and B in 7 (k=2), reset columns 8 to 105, and hide 8 to 105.
		/// </summary>
		private void UpdateFeuilleDeplacementColonnes(Excel._Worksheet feuille,Excel.Range modele,string sTable, string sChamps,int iDebutColonne,int iFinColonne,int iDebutLigne,int iFinLigne,int iDebutLigneDonnées)
		{
			#region Update

			Excel.Range plageSource;
			Excel.Range plageDestination;

			// 1- récupérer dans un tableau du contenu à conserver dans un autre tableau
			
			feuille.Unprotect(sPassword );

			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT "+sChamps+" FROM "+sTable,sTable);
			DataColumn [] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = dt.Columns[0];
			dt.PrimaryKey = PrimaryKeyColumns;
			System.Collections.ArrayList liste= new System.Collections.ArrayList(dt.Rows.Count);

			for (int i=0;i<dt.Rows.Count;i++)
			{
				liste.Add(dt.Rows[i][0]);
			}

			bool bfind=false;
			int j=iDebutColonne;
			int k=0;
			int l=0;
			ExcelPerso.DemasquerColonnes(feuille,8,500,iDebutColonne,iFinColonne);

			for (int i=iDebutColonne;i<=iFinColonne;i++)
			{
				bfind=false;
				// Here the scan stops at a code cell that shows "0", unlike UpdateFeuille, which
				// stops at an empty one.
				if (((feuille.get_Range(feuille.Cells[9,i],feuille.Cells[9,i])).Text).ToString()=="0")
				{
					break;
				}

					
				for (int m=0;m<dt.Rows.Count;m++)
				{
					if (((feuille.get_Range(feuille.Cells[9,i],feuille.Cells[9,i])).Text).ToString()==dt.Rows[m][0].ToString())
					{
						bfind=true;
						liste.Remove(dt.Rows[m][0]);
						break;
					}
				}

				if (bfind)
				{

					// Only rows from iDebutLigneDonnées to iFinLigne are copied. j is the next
					// destination column, and k counts the columns kept.
					plageSource=feuille.get_Range(feuille.Cells[iDebutLigneDonnées,i],feuille.Cells[iFinLigne,i]);
					plageDestination=feuille.get_Range(feuille.Cells[iDebutLigneDonnées,j],feuille.Cells[iFinLigne,j]);
					ExcelPerso.CopieTout(plageSource,plageDestination);
					j++;
					k++;

				}
				else
				{
					l++;
				}
			}
			
			// write my old model
			for (int i=iDebutColonne;i<dt.Rows.Count+iDebutColonne;i++)
			{
				
					// CopieModele runs over rows iDebutLigne to iFinLigne of the first
					// dt.Rows.Count columns, after the data has already been moved.
					plageDestination=feuille.get_Range(feuille.Cells[iDebutLigne,i],feuille.Cells[iFinLigne,i]);
					ExcelPerso.CopieModele(modele,plageDestination);
				
			}

			// hide old
			for (int i=k+iDebutColonne;i<=iFinColonne;i++)
			{
				// Every column after the k kept ones is emptied and then refilled from the model
				// with CopieTout.
				plageDestination=feuille.get_Range(feuille.Cells[iDebutLigne,i],feuille.Cells[iFinLigne,i]);
				plageDestination.ClearContents();
				ExcelPerso.CopieTout(modele,plageDestination);
			}

			if (dt.Rows.Count<iFinColonne-iDebutColonne+1)
			{
				ExcelPerso.MasquerColonnes(feuille,8,500,dt.Rows.Count+iDebutColonne,iFinColonne);
			}
			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 

			#endregion
		}
		/// <summary>
		/// External consultations use columns 110 to 112 (at most 3) and clinical activities use
		/// columns 106 to 109 (at most 4). For example, one consultation row leaves 110 visible and
		/// hides 111 to 112.
		/// </summary>
		private void MasquerColonnesPhaseIV(Excel._Worksheet feuille)
		{
			#region Colonnes spécifiques Phase IV
			
			feuille.Unprotect(sPassword);
			DataTable dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM CONSEXTERNES","CONSEXTERNES");
			ExcelPerso.DemasquerColonnes(feuille,8,8,110,112);
            if (dt.Rows.Count<3)
			{
				ExcelPerso.MasquerColonnes(feuille,8,8,110+dt.Rows.Count,112);
			}
			
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM ACTIVITESCLINIQUES","ACTIVITESCLINIQUES");
			ExcelPerso.DemasquerColonnes(feuille,8,8,106,109);
            if (dt.Rows.Count<4)
			{
				ExcelPerso.MasquerColonnes(feuille,8,8,106+dt.Rows.Count,109);
			}
			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		/// <summary>
		/// Works on blocks of iPas rows starting at iDebutLigneDonnées, block i starting at row
		/// iDebutLigneDonnées+i*iPas, with the code read from column 4 of the block's first row.
		/// Blocks whose code is in the table are copied up to position j, keeping their order. The
		/// scan stops at an empty or "0" code, and the positions left over are then cleared.
		/// </summary>
		private void DeplacerLignes(Excel._Worksheet feuille,string sTable, string sChamps,int iDebutColonne,int iFinColonne,int iDebutLigneDonnées,int iPas,int iNbMax,bool bPhaseV)
		{
			#region déplacer les lignes
			
			Excel.Range plageSource;
			Excel.Range plageDestination;

			// 1- récupérer dans un tableau du contenu à conserver dans un autre tableau
			DataTable dt = OAccesBD.doREQ_SEL_DT("SELECT "+sChamps+" FROM "+sTable,sTable);
			DataColumn [] PrimaryKeyColumns = new DataColumn[1];
			PrimaryKeyColumns[0] = dt.Columns[0];
			dt.PrimaryKey = PrimaryKeyColumns;
			System.Collections.ArrayList liste= new System.Collections.ArrayList(dt.Rows.Count);

			for (int i=0;i<dt.Rows.Count;i++)
			{
				liste.Add(dt.Rows[i][0]);
			}

			bool bfind=false;
			int j=0;
			for (int i=0;i<=iNbMax;i++)
			{
				bfind=false;
				string sCode=((feuille.get_Range(feuille.Cells[iDebutLigneDonnées+i*iPas,4],feuille.Cells[iDebutLigneDonnées+i*iPas,4])).Text).ToString();
				if ((sCode=="")||(sCode=="0"))
				{
					break;
				}

				for (int k=0;k<dt.Rows.Count;k++)
				{
					if (sCode==dt.Rows[k][0].ToString())
					{
						bfind=true;
						liste.Remove(dt.Rows[k][0]);
						break;
					}
				}

				if (bfind)
				{
					// Example with iDebutLigneDonnées 101 and iPas 19: block 0 covers rows 101 to
					// 119 and block 1 covers rows 120 to 138.
					plageSource=feuille.get_Range(feuille.Cells[iDebutLigneDonnées+i*iPas,iDebutColonne],feuille.Cells[iDebutLigneDonnées+i*iPas+iPas-1,iFinColonne]);
					plageDestination=feuille.get_Range(feuille.Cells[iDebutLigneDonnées+j*iPas,iDebutColonne],feuille.Cells[iDebutLigneDonnées+j*iPas+iPas-1,iFinColonne]);
					ExcelPerso.CopieTout(plageSource,plageDestination);
					j++;
				}
			}

			if (bPhaseV)
			{
				// hide old
				if (j<iNbMax)
				{
					// For phase V the whole remaining area is cleared in one range. For example,
					// SAC with j=3 clears rows 158 to 2000, since 101+100*19-1 is 2000.
					plageDestination=feuille.get_Range(feuille.Cells[iDebutLigneDonnées+j*iPas,iDebutColonne],feuille.Cells[iDebutLigneDonnées+iNbMax*iPas-1,iFinColonne]);
					plageDestination.ClearContents();
				}
			}
			else
			{
				if (j<iNbMax)
				{
					// Otherwise only the first row of each leftover block is cleared.
					for (int i=j;i<iNbMax;i++)
					{
						plageDestination=feuille.get_Range(feuille.Cells[iDebutLigneDonnées+i*iPas,iDebutColonne],feuille.Cells[iDebutLigneDonnées+i*iPas,iFinColonne]);
						plageDestination.ClearContents();
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// For each table in turn the block rows are unhidden, the matching blocks are moved up,
		/// and rows past the last table row are hidden. Logistics uses rows 20 to 39 (5 blocks of
		/// 4), SAC 101 to 2000 (100 blocks of 19), clinical activities 2003 to 2006, external
		/// consultations 2009 to 2011, SAMT 2014 to 3533 (80 blocks of 19) and SAMXT 3539 to 3918
		/// (20 blocks of 19).
		/// </summary>
		private void MasqueLignesDonneesPhaseV(Excel._Worksheet feuille)
		{
			#region masquer lignes phase V

			feuille.Unprotect(sPassword);

			#region LogistiqueSI2

			ExcelPerso.DemasquerLignes(feuille,20,39,15,18);
			DataTable dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM LOGISTIQUE","LOGISTIQUE");
			DeplacerLignes(feuille,"LOGISTIQUE","code",10,18,20,4,5,true);

            if (dt.Rows.Count<5)
			{
				// With 2 logistics rows, rows 28 to 39 are hidden.
				ExcelPerso.MasquerLignes(feuille,20+dt.Rows.Count*4,39,10,255);  
			}

			#endregion

			#region sac

			ExcelPerso.DemasquerLignes(feuille,101,2000,15,18);
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM SAC","SAC");
			DeplacerLignes(feuille,"SAC","code",10,18,101,19,100,true);

            if (dt.Rows.Count<100)
			{
				ExcelPerso.MasquerLignes(feuille,101+dt.Rows.Count*19,2000,10,255);  
			}

			if (!OEtat.bPublic)
			{
                for (int i=0;i<dt.Rows.Count;i++)
				{
					// For a non-public establishment the last row of each SAC block is hidden: 119
					// is 101+18. The SAMT (2032) and SAMXT (3557) loops below do the same for
					// their blocks.
					ExcelPerso.MasquerLignes(feuille,119+i*19,119+i*19,10,255);   
				}
			}

			#endregion

			#region ActivitesCliniques

			ExcelPerso.DemasquerLignes(feuille,2003,2006,15,18);
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM ACTIVITESCLINIQUES","ACTIVITESCLINIQUES");
			DeplacerLignes(feuille,"ACTIVITESCLINIQUES","code",10,18,2003,1,4,true);
            if (dt.Rows.Count<4)
			{
				ExcelPerso.MasquerLignes(feuille,2003+dt.Rows.Count,2006,10,255);  
			}

			#endregion

			#region ConsExternes

			ExcelPerso.DemasquerLignes(feuille,2009,2011,15,18);
            dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM CONSEXTERNES","CONSEXTERNES");
			DeplacerLignes(feuille,"CONSEXTERNES","code",10,18,2009,1,3,true);
			if (dt.Rows.Count<3)
			{
				ExcelPerso.MasquerLignes(feuille,2009+dt.Rows.Count,2011,10,255);  
			}

			#endregion

			#region SAMT

			ExcelPerso.DemasquerLignes(feuille,2014,3533,15,18);
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM SAMT","SAMT");
			DeplacerLignes(feuille,"SAMT","code",10,18,2014,19,80,true);

            if (dt.Rows.Count<80)
			{
				ExcelPerso.MasquerLignes(feuille,2014+dt.Rows.Count*19,3533,10,255);  
			}
			if (!OEtat.bPublic)
			{
				for (int i=0;i<dt.Rows.Count;i++)
				{
					ExcelPerso.MasquerLignes(feuille,2032+i*19,2032+i*19,10,255);   
				}
			}

			#endregion

			#region SAMXT

			ExcelPerso.DemasquerLignes(feuille,3539,3918,15,18);
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM SAMXT","SAMXT");
			DeplacerLignes(feuille,"SAMXT","code",10,18,3539,19,20,true);
			if (dt.Rows.Count<20)
			{
				ExcelPerso.MasquerLignes(feuille,3539+dt.Rows.Count*19,3918,10,255);  
			}
			if (!OEtat.bPublic)
			{
				for (int i=0;i<dt.Rows.Count;i++)
				{
					ExcelPerso.MasquerLignes(feuille,3557+i*19,3557+i*19,10,255);   
				}
			}

			// Row 3536, between the SAMT and SAMXT areas, is shown only with the platform flag.
			// Otherwise its columns 10 to 50 are emptied before the row is hidden.
			if (OEtat.bPlateauMedTec)
			{
				ExcelPerso.DemasquerLignes(feuille,3536,3536,10,10);
			}
			else
			{
				feuille.get_Range(feuille.Cells[3536,10],feuille.Cells[3536,50]).ClearContents();
				ExcelPerso.MasquerLignes(feuille,3536,3536,10,10);
			}
			#endregion



			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		/// <summary>
		/// Phase VI uses columns 111 to 113 for external consultations, 107 to 110 for clinical
		/// activities and 215 to 219 for logistics. Each group is unhidden, then its columns past
		/// the row count are hidden.
		/// </summary>
		private void MasquerColonnesPhaseVI(Excel._Worksheet feuille)
		{
			#region Cons Ext et logistique
			
			feuille.Unprotect(sPassword);
			DataTable dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM CONSEXTERNES","CONSEXTERNES");

			ExcelPerso.DemasquerColonnes(feuille,8,8,111,113);
            if (dt.Rows.Count<3)
			{            
				ExcelPerso.MasquerColonnes(feuille,8,8,111+dt.Rows.Count,113);
			}
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM ACTIVITESCLINIQUES","ACTIVITESCLINIQUES");
            
			ExcelPerso.DemasquerColonnes(feuille,8,8,107,110);
			if (dt.Rows.Count<4)
			{            
				ExcelPerso.MasquerColonnes(feuille,8,8,107+dt.Rows.Count,110);
			}
			
			dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM LOGISTIQUE","LOGISTIQUE");
			ExcelPerso.DemasquerColonnes(feuille,8,8,215,219);
            if (dt.Rows.Count<5)
			{            
				ExcelPerso.MasquerColonnes(feuille,8,8,215+dt.Rows.Count,219);
			}
			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		/// <summary>
		/// Logistics occupies blocks of 2 rows from row 11, 5 at most, so rows 11 to 20, over
		/// columns 7 to 14. Only the first row of each leftover block is cleared.
		/// </summary>
		private void MasqueLignesDonneesPhaseVIIa(Excel._Worksheet feuille)
		{
			#region Masquage lignes phase VIIa
			
            feuille.Unprotect(sPassword);
			ExcelPerso.DemasquerLignes(feuille,11,20,4,4);
			DataTable dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM LOGISTIQUE","LOGISTIQUE");

			DeplacerLignes(feuille,"LOGISTIQUE","code",7,14,11,2,5,false);
            
			if (dt.Rows.Count<5)
			{
				ExcelPerso.MasquerLignes(feuille,11+dt.Rows.Count*2,20,4,4); 
			}
			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 

			#endregion
		}
		/// <summary>
		/// Same layout as Phase VIIa, but the moved blocks span columns 7 to 206.
		/// </summary>
		private void MasqueLignesDonneesPhaseVIIb(Excel._Worksheet feuille)
		{
			#region Masquage des lignes
			
            feuille.Unprotect(sPassword);
			ExcelPerso.DemasquerLignes(feuille,11,20,4,4);         
			DataTable dt= OAccesBD.doREQ_SEL_DT("SELECT code FROM LOGISTIQUE","LOGISTIQUE");

			// With 3 logistics rows, rows 17 to 20 are hidden below.
			DeplacerLignes(feuille,"LOGISTIQUE","code",7,206,11,2,5,false);
            
			if (dt.Rows.Count<5)
			{
				ExcelPerso.MasquerLignes(feuille,11+dt.Rows.Count*2,20,4,4);  
			}
			feuille.Protect(sPassword, M, M, M, M, M, M, M, M, M, M, M, M, M, feuille.Protection.AllowFiltering, M)				; 
			#endregion
		}
		/// <summary>
		/// The sheet is activated first because Range.Select works only on the active sheet.
		/// </summary>
		private void PositionneAuto(Excel._Worksheet feuille, int iNumeroLigne,int iNumeroColonne)
		{
			feuille.Activate();
			Excel.Range rg=feuille.get_Range(feuille.Cells[iNumeroLigne,iNumeroColonne],feuille.Cells[iNumeroLigne,iNumeroColonne]);
			rg.Select();
		}

		#endregion

		private void buttonQuitter_Click(object sender, System.EventArgs e)
		{
			// Disposing the main form closes it, which ends Application.Run in Main.
			this.Dispose();
		}

		#region CopySchemaIni
		/// <summary>
		/// Writes the embedded schema resource to the given path, creating or replacing the file.
		/// Any error is shown in a message box and not rethrown, so the constructor carries on.
		/// </summary>
		private void CopySchemaIni(string sFichierSchemaIni)
		{
			FileStream OFileStream = null;
			BinaryWriter OBinaryWriter = null;
			try
			{
				OFileStream = new FileStream(sFichierSchemaIni, FileMode.Create);

				OBinaryWriter= new BinaryWriter(OFileStream,System.Text.Encoding.Default);

				OBinaryWriter.Write(GetResource("ZenvoNix.shema"));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			finally
			{
				if (OFileStream != null)
					OFileStream.Close();
				if (OBinaryWriter != null)
					OBinaryWriter.Close();	
			}
		}
		/// <summary>
		/// ReadBytes(5000) returns at most 5000 bytes, fewer when the resource is shorter. If the
		/// name is not found, GetManifestResourceStream gives null, the BinaryReader constructor
		/// throws, and the exception is rethrown to CopySchemaIni.
		/// </summary>
		private static byte[] GetResource(string resourceName)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			BinaryReader BinR=null;
			try
			{
				BinR=new BinaryReader(assembly.GetManifestResourceStream(resourceName),Encoding.Default);
				return (BinR.ReadBytes(5000));	
			}
			catch
			{
				throw;
			}
			finally
			{
				if (BinR!=null)
					BinR.Close();	
			}
		}
		#endregion

	}
}
