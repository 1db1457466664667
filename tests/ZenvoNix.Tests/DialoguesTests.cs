/*
 * Drives the program's dialogs as a user would, with the shared Programme fixture and xdotool for
 * real mouse and key input. The tests cover the identification and its ex-DGF effect on the main
 * buttons, adding a consultation, importing SAC, SAMT and SAMXT files, and adding a list section
 * only once before removing it. Each test checks the database through P.BD and closes its dialog
 * with Quitter.
 */
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZenvoNix;

[Collection("Programme")]
public class DialoguesTests
{
	Programme P;
	public DialoguesTests(Programme p) { P = p; }

	/// <summary>Declares the establishment in the Identification dialog.</summary>
	void Identifie(bool bExDGF)
	{
		P.CliqueSansAttendre(P.Fenetre, "buttonParametrage");
		Form f = P.Attend(x => x is Identification);
		P.Sur(() =>
		{
			((TextBox)Programme.Champ(f, "textBoxFiness")).Text = "987654321";
			((TextBox)Programme.Champ(f, "textBoxRaisonSociale")).Text = "Centre hospitalier";
			((CheckBox)Programme.Champ(f, "checkBoxDGF")).Checked = bExDGF;
		});
		P.Clique(f, "buttonValider");
		// Waits until the Budgets annexes button's enabled state matches the ex-DGF box. This
		// shows the main window has taken the new identification.
		Programme.Attendre(() => P.Sur(() => ((Button)Programme.Champ(P.Fenetre, "buttonBudgetsAnnexes")).Enabled == bExDGF));
	}

	/// <summary>Moves the mouse over a control of the window, and clicks it, with xdotool, as the user does.</summary>
	void Souris(Form f, string sControle, bool bClic)
	{
		// The point 5,5 inside the control, turned into screen coordinates for xdotool.
		Point pt = P.Sur(() => ((Control)Programme.Champ(f, sControle)).PointToScreen(new Point(5, 5)));
		Process.Start("xdotool", "mousemove " + pt.X + " " + pt.Y + (bClic ? " click 1" : "")).WaitForExit();
	}

	[Fact]
	public void UneIdentificationExDGFOuvreLesBudgetsAnnexesEtLesConsultationsExternes()
	{
		P.Declare(new string[0], new string[0], new string[0]);
		Identifie(false);
		// After a non-ex-DGF identification, the external consultations button stays disabled.
		Assert.False(P.Sur(() => ((Button)Programme.Champ(P.Fenetre, "buttonConsExt")).Enabled));
		Identifie(true);
		// The second identification must leave a row with dgf='oui' and the new finess.
		Assert.Equal("Centre hospitalier", P.BD.doREQ_SEL("SELECT raison_sociale FROM IDENTIFICATION WHERE dgf='oui' AND finess='987654321'"));

		P.CliqueSansAttendre(P.Fenetre, "buttonConsExt");
		Form f = P.Attend(x => x is ConsExternes);
		// The user types into the list, then clicks Ajouter: the entry chosen is added.
		// The keys go to the list that has the focus, with the mouse over the dialog.
		P.Sur(() => ((ComboBox)Programme.Champ(f, "comboBox2")).Focus());
		Souris(f, "buttonQuitter", false);
		Process.Start("xdotool", "type --delay 50 Autre").WaitForExit();
		Souris(f, "buttonAjouter", true);
		// Waits until the grid's table holds the one added entry.
		Programme.Attendre(() => P.Sur(() => ((DataTable)((DataGrid)Programme.Champ(f, "dataGridConsExternes")).DataSource).Rows.Count) == 1);
		P.Clique(f, "buttonQuitter");
	}

	[Theory]
	[InlineData("buttonSAC", "SAC", "931111;Médecine A;0;12;3;400;50;1.5;2.25;3")]
	[InlineData("buttonSAMT", "SAMT", "9225;Blocs;1;2;3;4;5;6;7;8;9;10;1.5;2.5;3.5")]
	[InlineData("buttonSAMIXTE", "SAMXT", "93311;Urgences;1;2;3;4;5;1.5;2.5;3.5")]
	public void LImportRemplaceLesSectionsParLesLignesValides(string sBouton, string sTable, string sLigne)
	{
		// Each table starts with one code, 999999, so the check below proves the import replaced
		// it.
		P.Declare(new[] { "999999" }, new[] { "999999" }, new[] { "999999" });
		Directory.CreateDirectory("import");
		File.WriteAllLines("import/" + sTable + ".txt", new[] { sLigne, "X;;" }, Encoding.Default);

		P.CliqueSansAttendre(P.Fenetre, sBouton);
		// Each section dialog is found by its Name, which equals the table name.
		Form f = P.Attend(x => x.Name == sTable);
		P.CliqueSansAttendre(f, "buttonImporter");
		Assert.StartsWith("1 ligne(s) importée(s), 1 ligne(s) rejetée(s)", P.Message());
		Assert.Contains("[Ligne 2][X;;]", File.ReadAllText("import/" + sTable + ".log"));
		// string_agg joins every remaining code, so only the imported code may be left.
		Assert.Equal(sLigne.Split(';')[0], P.BD.doREQ_SEL("SELECT string_agg(code, ',') FROM " + sTable));
		Assert.Equal(1, P.Sur(() => ((DataTable)((DataGrid)Programme.Champ(f, "dataGrid")).DataSource).Rows.Count));
		P.Clique(f, "buttonQuitter");
	}

	[Theory]
	[InlineData("buttonLogistiqueMedicale", "LogistiqueSI2", "LOGISTIQUE")]
	[InlineData("buttonMIG", "MIG", "MIG")]
	[InlineData("buttonActivitesCliniques", "ActivitesCliniques", "ACTIVITESCLINIQUES")]
	[InlineData("buttonBudgetsAnnexes", "BudgetsAnnexes", "BUDGETS_ANNEXES")]
	public void LaListeAjouteUneSectionUneSeuleFoisEtLaSupprime(string sBouton, string sDialogue, string sTable)
	{
		P.Declare(new string[0], new string[0], new string[0]);
		// The section buttons are used after an ex-DGF identification. Identifie waits until the
		// budgets button is enabled.
		Identifie(true);
		P.CliqueSansAttendre(P.Fenetre, sBouton);
		Form f = P.Attend(x => x.Name == sDialogue);
		P.Clique(f, "buttonAjouter");
		Assert.Equal(1L, P.BD.doREQ_SEL("SELECT COUNT(*) FROM " + sTable));
		// The second add does not wait, because it shows the "existe déjà" message.
		P.CliqueSansAttendre(f, "buttonAjouter");
		Assert.Contains("existe déjà", P.Message());
		Assert.Equal(1L, P.BD.doREQ_SEL("SELECT COUNT(*) FROM " + sTable));
		P.Clique(f, "buttonSupprimer");
		Assert.Equal(0L, P.BD.doREQ_SEL("SELECT COUNT(*) FROM " + sTable));
		P.Clique(f, "buttonQuitter");
	}
}
