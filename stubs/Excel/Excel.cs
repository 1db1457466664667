// Stand-in for the Excel host program's automation types: the members ZenvoNix calls, over NPOI HSSF reading and writing the real .xls.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Excel
{
	public enum XlPasteType { xlPasteAll = -4104, xlPasteFormats = -4122, xlPasteValuesAndNumberFormats = 12 }
	public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }
	public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);

	public class Application
	{
		private Workbooks OWorkbooks = new Workbooks();
		public Workbooks Workbooks { get { return OWorkbooks; } }
		// Nothing runs besides this process, so there is nothing to stop.
		public void Quit() { }
	}
	public class ApplicationClass : Application { }

	public class Workbooks
	{
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended
			, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
		{
			return new Workbook(Filename);
		}
		// The file is read whole at Open, so closing without saving only drops the changes.
		public void Close() { }
	}

	public class _Workbook
	{
		internal HSSFWorkbook OClasseur;
		internal IFormulaEvaluator OEvaluateur;
		internal DataFormatter OFormateur = new DataFormatter();
		internal Range RCopie;
		private string sChemin;
		private Dictionary<int, ICellStyle> dStyles = new Dictionary<int, ICellStyle>();
		public readonly Sheets Sheets;

		internal _Workbook(string sFichier)
		{
			sChemin = sFichier;
			using (FileStream fs = File.OpenRead(sFichier)) OClasseur = new HSSFWorkbook(fs);
			OEvaluateur = new Evaluateur(OClasseur);
			Sheets = new Sheets(this);
		}
		public void Save()
		{
			// The spreadsheet program recomputes the formulas when it opens the file.
			for (int i = 0; i < OClasseur.NumberOfSheets; i++) OClasseur.GetSheetAt(i).ForceFormulaRecalculation = true;
			using (FileStream fs = File.Create(sChemin)) OClasseur.Write(fs);
		}
		// Same style with the other lock flag; kept both ways so toggling back reuses the first one.
		internal ICellStyle StyleVerrou(ICellStyle st, bool bVerrou)
		{
			if (st.IsLocked == bVerrou) return st;
			ICellStyle n;
			if (!dStyles.TryGetValue(st.Index, out n))
			{
				n = OClasseur.CreateCellStyle();
				n.CloneStyleFrom(st);
				n.IsLocked = bVerrou;
				dStyles[st.Index] = n;
				dStyles[n.Index] = st;
			}
			return n;
		}
	}
	// NPOI 2.4.1's evaluation fails at random under Mono (negative hash codes in its cache): it is tried again
	// with a fresh cache, and the result saved in the file is kept if it never succeeds.
	internal class Evaluateur : HSSFFormulaEvaluator, IFormulaEvaluator
	{
		internal Evaluateur(HSSFWorkbook wb) : base(wb) { }
		public new CellType EvaluateFormulaCell(ICell c)
		{
			for (int i = 0; i < 30; i++)
			{
				try { return base.EvaluateFormulaCell(c); }
				catch (IndexOutOfRangeException) { ClearAllCachedResultValues(); }
			}
			return c.CachedFormulaResultType;
		}
	}
	public class Workbook : _Workbook
	{
		internal Workbook(string sFichier) : base(sFichier) { }
	}

	public class Sheets
	{
		private _Workbook wb;
		internal Sheets(_Workbook wb) { this.wb = wb; }
		public _Worksheet this[string sNom]
		{
			get
			{
				ISheet s = wb.OClasseur.GetSheet(sNom);
				if (s == null) throw new ArgumentException("Feuille absente du classeur : " + sNom);
				return new _Worksheet(wb, s);
			}
		}
	}

	public class Protection { public bool AllowFiltering; }

	public class _Worksheet
	{
		internal _Workbook wb;
		internal ISheet OFeuille;
		public Protection Protection = new Protection();
		internal _Worksheet(_Workbook wb, ISheet s) { this.wb = wb; OFeuille = s; }

		public Range Cells { get { return new Range(this, 0, 0, 65535, 255, 0); } }
		public Range get_Range(object Cell1, object Cell2)
		{
			Range a = (Range)Cell1, b = (Range)Cell2;
			return new Range(this, Math.Min(a.iL1, b.iL1), Math.Min(a.iC1, b.iC1), Math.Max(a.iL2, b.iL2), Math.Max(a.iC2, b.iC2), 0);
		}
		// Only the password is kept: the .xls protection has no per-action options here.
		public void Protect(object Password, object DrawingObjects, object Contents, object Scenarios, object UserInterfaceOnly, object AllowFormattingCells
			, object AllowFormattingColumns, object AllowFormattingRows, object AllowInsertingColumns, object AllowInsertingRows, object AllowInsertingHyperlinks
			, object AllowDeletingColumns, object AllowDeletingRows, object AllowSorting, object AllowFiltering, object AllowUsingPivotTables)
		{
			OFeuille.ProtectSheet(Password.ToString());
		}
		public void Unprotect(object Password) { OFeuille.ProtectSheet(null); }
		public void Activate()
		{
			int i = wb.OClasseur.GetSheetIndex(OFeuille);
			wb.OClasseur.SetActiveSheet(i);
			wb.OClasseur.SetSelectedTab(i);
		}
	}

	public class Range
	{
		private class Copie { internal int l, c; internal object v; internal string sFormule; internal ICellStyle st; }
		private _Worksheet f;
		// 0-based bounds; iEntier is 1 for EntireRow, 2 for EntireColumn.
		internal int iL1, iC1, iL2, iC2, iEntier;
		internal Range(_Worksheet f, int l1, int c1, int l2, int c2, int iEntier)
		{
			this.f = f; iL1 = l1; iC1 = c1; iL2 = l2; iC2 = c2; this.iEntier = iEntier;
		}

		public object this[object RowIndex, object ColumnIndex]
		{
			get
			{
				int l = iL1 + Convert.ToInt32(RowIndex) - 1, c = iC1 + Convert.ToInt32(ColumnIndex) - 1;
				return new Range(f, l, c, l, c, 0);
			}
			set
			{
				Range r = (Range)this[RowIndex, ColumnIndex];
				r.Cellule(0, 0).SetCellValue(Convert.ToString(value));
				f.wb.OEvaluateur.ClearAllCachedResultValues();
			}
		}
		public object Text
		{
			get
			{
				IRow r = f.OFeuille.GetRow(iL1);
				ICell c = r == null ? null : r.GetCell(iC1);
				return c == null ? "" : f.wb.OFormateur.FormatCellValue(c, f.wb.OEvaluateur);
			}
		}
		public bool Locked { set { foreach (ICell c in Existantes()) c.CellStyle = f.wb.StyleVerrou(c.CellStyle, value); } }
		public Range EntireRow { get { return new Range(f, iL1, 0, iL2, 255, 1); } }
		public Range EntireColumn { get { return new Range(f, 0, iC1, 65535, iC2, 2); } }
		public bool Hidden
		{
			set
			{
				if (iEntier == 2)
				{
					for (int c = iC1; c <= iC2; c++) f.OFeuille.SetColumnHidden(c, value);
					return;
				}
				// A row is created only to hide it; a missing row is never hidden.
				for (int l = iL1; l <= iL2; l++)
				{
					IRow r = f.OFeuille.GetRow(l);
					if (r == null && value) r = f.OFeuille.CreateRow(l);
					if (r != null) r.ZeroHeight = value;
				}
			}
		}
		public void ClearContents()
		{
			foreach (ICell c in Existantes()) c.SetCellType(CellType.Blank);
			f.wb.OEvaluateur.ClearAllCachedResultValues();
		}
		public void Copy(object Destination) { f.wb.RCopie = this; }
		// The copied range's shape is pasted from this range's top-left cell.
		public void PasteSpecial(XlPasteType Paste, XlPasteSpecialOperation Operation, object SkipBlanks, object Transpose)
		{
			Range s = f.wb.RCopie;
			bool bTout = Paste == XlPasteType.xlPasteAll, bValeurs = Paste == XlPasteType.xlPasteValuesAndNumberFormats;
			// The source is read first: it may overlap the destination.
			List<Copie> lCopie = new List<Copie>();
			foreach (ICell c in s.Existantes())
			{
				CellType t = c.CellType == CellType.Formula && !bTout ? f.wb.OEvaluateur.EvaluateFormulaCell(c) : c.CellType;
				lCopie.Add(new Copie { l = c.RowIndex - s.iL1, c = c.ColumnIndex - s.iC1, st = c.CellStyle
					, sFormule = t == CellType.Formula ? c.CellFormula : null
					, v = t == CellType.Numeric ? (object)c.NumericCellValue : t == CellType.String ? c.StringCellValue : t == CellType.Boolean ? (object)c.BooleanCellValue : t == CellType.Error ? (object)c.ErrorCellValue : null });
			}
			Range d = new Range(f, iL1, iC1, iL1 + s.iL2 - s.iL1, iC1 + s.iC2 - s.iC1, 0);
			foreach (ICell c in new List<ICell>(d.Existantes()))
			{
				if (bTout) c.Row.RemoveCell(c);
				else if (bValeurs) c.SetCellType(CellType.Blank);
				else c.CellStyle = f.wb.OClasseur.GetCellStyleAt(15);
			}
			foreach (Copie o in lCopie)
			{
				ICell c = d.Cellule(o.l, o.c);
				if (!bValeurs) c.CellStyle = o.st;
				if (!bTout && !bValeurs) continue;
				if (o.sFormule != null) c.SetCellFormula(o.sFormule);
				else if (o.v is double) c.SetCellValue((double)o.v);
				else if (o.v is string) c.SetCellValue((string)o.v);
				else if (o.v is bool) c.SetCellValue((bool)o.v);
				else if (o.v is byte) c.SetCellErrorValue((byte)o.v);
			}
			f.wb.OEvaluateur.ClearAllCachedResultValues();
		}
		public void Select() { f.OFeuille.SetActiveCell(iL1, iC1); }

		// The cell at this offset from the top-left, created if missing.
		private ICell Cellule(int l, int c)
		{
			IRow r = f.OFeuille.GetRow(iL1 + l) ?? f.OFeuille.CreateRow(iL1 + l);
			return r.GetCell(iC1 + c) ?? r.CreateCell(iC1 + c);
		}
		// The cells that exist in the range: empty positions are never visited.
		private IEnumerable<ICell> Existantes()
		{
			for (int l = iL1; l <= iL2; l++)
			{
				IRow r = f.OFeuille.GetRow(l);
				if (r == null) continue;
				for (int c = Math.Max(iC1, (int)r.FirstCellNum); c <= Math.Min(iC2, r.LastCellNum - 1); c++)
				{
					ICell o = r.GetCell(c);
					if (o != null) yield return o;
				}
			}
		}
	}
}
