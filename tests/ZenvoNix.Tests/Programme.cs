using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.BD;
using Xunit;
using ZenvoNix;

/// <summary>
/// The program as a user starts it: one Form1 on its own UI thread, under the fresh HOME that
/// test.sh gives. Tests click its buttons and answer its windows as a user would.
/// </summary>
public class Programme : IDisposable
{
	public Form1 Fenetre;
	public AccesBD BD;
	private Thread ui;
	private ApplicationContext contexte;

	public Programme()
	{
		// The runner is the entry program here: point the program at its own folder.
		Etat.sPathApplication = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
		Exception erreur = null;
		ManualResetEvent pret = new ManualResetEvent(false);
		ui = new Thread(() =>
		{
			try { Fenetre = new Form1(); }
			catch (Exception e) { erreur = e; pret.Set(); return; }
			Fenetre.Shown += (s, e) => pret.Set();
			// As Application.Run(Fenetre), with its context kept to end the loop at the end of the run.
			contexte = new ApplicationContext(Fenetre);
			Application.Run(contexte);
		});
		ui.SetApartmentState(ApartmentState.STA);
		ui.IsBackground = true;
		ui.Start();
		Assert.True(pret.WaitOne(120000), "la fenêtre principale ne s'ouvre pas");
		if (erreur != null) throw erreur;
		BD = AccesBD.getAccesBD(Etat.sDataConnexion);
	}

	public static object Champ(object o, string sNom)
	{
		return o.GetType().GetField(sNom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	public T Sur<T>(Func<T> f) { return (T)Fenetre.Invoke(f); }

	public void Sur(Action a) { Fenetre.Invoke(a); }

	/// <summary>Clicks a button of the window and waits for its handler to end.</summary>
	public void Clique(Form f, string sBouton) { Clique(f, () => (Button)Champ(f, sBouton)); }

	/// <summary>
	/// When the click hides a dialog, also waits for its ShowDialog to return: Mono runs an Invoke
	/// inside the dialog's wait for its next message, so the dialog's loop ends only after it, and a
	/// click sent before that would run inside that loop, before the code that follows ShowDialog.
	/// </summary>
	void Clique(Form f, Func<Button> bouton)
	{
		Sur(() => bouton().PerformClick());
		Attendre(() => Sur(() => f.Visible || !f.Modal));
	}

	/// <summary>Clicks a button whose handler opens a window; returns at once.</summary>
	public void CliqueSansAttendre(Form f, string sBouton) { Fenetre.BeginInvoke((Action)(() => ((Button)Champ(f, sBouton)).PerformClick())); }

	/// <summary>Waits for the topmost open window other than the main one.</summary>
	public Form Attend(Func<Form, bool> condition)
	{
		for (int i = 0; i < 600; i++)
		{
			Form f = Sur(() => Application.OpenForms.Cast<Form>().LastOrDefault(x => x != Fenetre && x.Visible && condition(x)));
			if (f != null) return f;
			Thread.Sleep(100);
		}
		throw new TimeoutException("aucune fenêtre ne s'ouvre");
	}

	/// <summary>Waits for a message box, reads it, and closes it with its first button.</summary>
	public string Message()
	{
		Form f = Attend(x => x.GetType().Name == "MessageBoxForm");
		string sTexte = Sur(() => (string)Champ(f, "msgbox_text"));
		Clique(f, () => f.Controls.OfType<Button>().First());
		return sTexte;
	}

	/// <summary>Replaces the declared sections: these SA codes, with figures, and no other section.</summary>
	public void Declare(string[] tSAC, string[] tSAMT, string[] tSAMXT)
	{
		foreach (string sTable in new[] { "SAC", "SAMT", "SAMXT", "CONSEXTERNES", "LOGISTIQUE", "MIG", "ACTIVITESCLINIQUES", "BUDGETS_ANNEXES" })
			BD.doREQ_ACT("DELETE FROM " + sTable);
		foreach (string s in tSAC)
			Assert.Equal(1, BD.doREQ_ACT("INSERT INTO SAC VALUES (@p0,@p1,0,12,3,400,50,1.5,2.25,3)", s, "SAC " + s));
		foreach (string s in tSAMT)
			Assert.Equal(1, BD.doREQ_ACT("INSERT INTO SAMT VALUES (@p0,@p1,1,2,3,4,5,6,7,8,9,10,1.5,2.5,3.5)", s, "SAMT " + s));
		foreach (string s in tSAMXT)
			Assert.Equal(1, BD.doREQ_ACT("INSERT INTO SAMXT VALUES (@p0,@p1,1,2,3,4,5,1.5,2.5,3.5)", s, "SAMX " + s));
	}

	/// <summary>Waits until the condition holds.</summary>
	public static void Attendre(Func<bool> condition)
	{
		for (int i = 0; i < 600; i++)
		{
			if (condition()) return;
			Thread.Sleep(100);
		}
		throw new TimeoutException("la condition attendue n'arrive pas");
	}

	/// <summary>
	/// Ends the message loop with a quit message to the main window while it still stands: in this
	/// process, Mono now and then drops the one that Quitter's Dispose posts, as the window is already
	/// gone when it comes (DemarrageTests tests Quitter on the program started as run.sh starts it).
	/// </summary>
	public void Dispose()
	{
		Sur(() => contexte.ExitThread());
		Assert.True(ui.Join(30000), "la boucle de messages ne s'arrête pas");
	}
}

[CollectionDefinition("Programme")]
public class CollectionProgramme : ICollectionFixture<Programme> { }
