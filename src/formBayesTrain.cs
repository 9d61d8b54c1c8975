/*
 * Lets the user review messages the Bayes filter has classified and correct their spam, ham or
 * no-learn mark. LoadUndoDB reads the tab-separated undo index into UndoDB, which backs the
 * virtual list view row for row, so every sort and removal changes that list and then resyncs the
 * view. The mark handlers only change NewSpamMark and set privListChanged. SaveUndoDB rewrites the
 * index and, when asked to learn, moves each changed message's stored words between categories in
 * the shared Bayes database. Reading and writing both hold HlpMain.LockBayesUndoDB, and learning
 * is refused while any connection is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace Phalanx
{
	public partial class formBayesTrain : Form
	{
		/// <summary>
		/// Holds the components created in InitializeComponent, such as the context menu and the
		/// image list, so that Dispose releases them together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds one record per message in the undo index. Row i of the virtual list view is read
		/// straight from UndoDB[i], so any reordering or removal here must be followed by a list
		/// refresh.
		/// </summary>
		private List <UndoDBRecord> UndoDB = new List<UndoDBRecord>();
		
		public formBayesTrain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Replaces the designer texts with localized strings, passing each lookup a default text.
		/// A font size that Convert.ToInt32 cannot parse, for example "8.5", makes the size fall
		/// back to 8.
		/// </summary>
		private void UpdateLanguage()
		{
			int iFontSize;
			try
			{
				iFontSize = Convert.ToInt32(Lang.GetStr("General.Font.Size","8"));
			}
			catch
			{
				iFontSize = 8;
			}
			this.Font = new Font(Lang.GetStr("General.Font.Name","Tahoma"), iFontSize);
			this.Text = Lang.GetStr("BayesTrain.Form.Title","Bayes Filter korrigieren");
			this.pmnuMailsAsSpam.Text = Lang.GetStr("BayesTrain.pmnuMailsAsSpam","Als \"S&pam\" einstufen");
			this.pmnuMailsAsHam.Text = Lang.GetStr("BayesTrain.pmnuMailsAsHam","Als \"&Ham\" einstufen");
			this.pmnuMailsAsNone.Text = Lang.GetStr("BayesTrain.pmnuMailsAsNone","&Nicht lernen");
			this.pmnuMailsSave.Text = Lang.GetStr("BayesTrain.pmnuMailsSave","&Speichern");
			this.pmnuMailsRemove.Text = Lang.GetStr("BayesTrain.pmnuMailsRemove","&Bestätigen");
			this.pmnuMailsRemoveAll.Text = Lang.GetStr("BayesTrain.pmnuMailsRemoveAll","A&lle bestätigen");
			this.pmnuMailsSelAll.Text = Lang.GetStr("BayesTrain.pmnuMailsSelAll","&Alle Nachrichten auswählen");
			this.tbMailsAsSpam.ToolTipText = Lang.GetStr("BayesTrain.tbMailsAsSpam","Als \"Spam\" einstufen");
			this.tbMailsAsHam.ToolTipText = Lang.GetStr("BayesTrain.tbMailsAsHam","Als \"Ham\" einstufen");
			this.tbMailsAsNone.ToolTipText = Lang.GetStr("BayesTrain.tbMailsAsNone","Nicht lernen");
			this.tbMailsSave.ToolTipText = Lang.GetStr("BayesTrain.tbMailsSave","Speichern");
			this.tbMailsRemove.ToolTipText = Lang.GetStr("BayesTrain.tbMailsRemove","Bestätigen");
			this.tbMailsRemoveAll.ToolTipText = Lang.GetStr("BayesTrain.tbMailsRemoveAll","Alle bestätigen");
			this.colSH.Text = Lang.GetStr("BayesTrain.colSH","S / H / N");
			this.colScore.Text = Lang.GetStr("BayesTrain.colScore","Score");
			this.colFrom.Text = Lang.GetStr("BayesTrain.colFrom","Absender");
			this.colTo.Text = Lang.GetStr("BayesTrain.colTo","Empfänger");
			this.colSubject.Text = Lang.GetStr("BayesTrain.colSubject","Betreff");
			this.colDateRcv.Text = Lang.GetStr("BayesTrain.colDateRcv","Datum / Zeit");
		}
		
		/// <summary>
		/// Order matters here: the list is loaded and sorted before the first RefreshList in the
		/// Shown handler sizes the virtual list. The ascending DATERCV comparer puts the newest
		/// message first.
		/// </summary>
		private void formBayesTrain_Load(object sender, EventArgs e)
		{
			UpdateLanguage();
			LoadUndoDB();
			SortUndoList("DATERCV", false);
		}

		/// <summary>
		/// Runs after Load, once the form is on screen. It sizes the virtual list, selects and
		/// focuses the first row, and stretches the subject column over the free width.
		/// </summary>
		private void formBayesTrain_Shown(object sender, EventArgs e)
		{
			RefreshList();
			if (this.lvMails.Items.Count > 0)
			{
				this.lvMails.Items[0].Selected=true;
				this.lvMails.Items[0].Focused=true;
			}
			lvMails_Resize(sender,e);
		}

		private void formBayesTrain_Resize(object sender, EventArgs e)
		{
			// Shrinking the subject column forces the list view to recalculate its
			// layout after a resize. Otherwise, the subject column will be drawn wrong.
			if (this.WindowState == FormWindowState.Normal) this.colSubject.Width = this.colSubject.Width -1;
		}

		
		/// <summary>
		/// Builds each row on demand from UndoDB[e.ItemIndex]. The row shows the pending mark
		/// (NewSpamMark), not the learned one, and any mark other than spam or ham shows as None.
		/// </summary>
		private void lvMails_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			string sItemText="";

			if (UndoDB[e.ItemIndex].NewSpamMark == CBayesCheck.SPAMMARK_SPAM)
				sItemText = Lang.GetStr("BayesTrain.lvMails.Spam","Spam");
			else if (UndoDB[e.ItemIndex].NewSpamMark  == CBayesCheck.SPAMMARK_HAM)
				sItemText = Lang.GetStr("BayesTrain.lvMails.Ham","Ham");
			else
				sItemText = Lang.GetStr("BayesTrain.lvMails.None","None");

			ListViewItem item = new ListViewItem(sItemText);

			// The image indices follow the ilMails keys: 0 is MailNone, 1 is MailSpam and 2 is
			// MailHam.
			if (UndoDB[e.ItemIndex].NewSpamMark == CBayesCheck.SPAMMARK_SPAM)
			{
				item.ImageIndex=1;
				item.StateImageIndex=1;
			}
			else if (UndoDB[e.ItemIndex].NewSpamMark  == CBayesCheck.SPAMMARK_HAM)
			{
				item.ImageIndex=2;
				item.StateImageIndex=2;
			}
			else
			{
				item.ImageIndex=0;
				item.StateImageIndex=0;
			}

			// The sub-items must follow the column order: score, from, to, subject, then the
			// received date.
			item.SubItems.Add(UndoDB[e.ItemIndex].BayesScore);
			item.SubItems.Add(UndoDB[e.ItemIndex].From);
			item.SubItems.Add(UndoDB[e.ItemIndex].To);
			item.SubItems.Add(UndoDB[e.ItemIndex].Subject);
			// DateRcv is already in local time, because LoadUndoDB converts it.
			item.SubItems.Add(UndoDB[e.ItemIndex].DateRcv.ToShortDateString() +
				" " + UndoDB[e.ItemIndex].DateRcv.ToLongTimeString());
			e.Item = item;
		}

		/// <summary>
		/// Reloads UndoDB from the index file. It returns true with an empty list when the file is
		/// absent, and false only when the file cannot be opened. A read error ends the loop
		/// silently and keeps the records read so far.
		/// </summary>
		private bool LoadUndoDB()
		{
			UndoDB.Clear();

			if (!File.Exists(HlpMain.Config.BayesPath + "Bayes.udb")) return true;

			System.Threading.Monitor.Enter(HlpMain.LockBayesUndoDB);
			try
			{
				StreamReader sr=null;
				try
				{
					// The true argument lets the reader detect the encoding from a byte order
					// mark; SaveUndoDB writes the file as UTF-8.
					sr = new StreamReader(HlpMain.Config.BayesPath + "Bayes.udb",true);
				}
				catch 
				{
					return false;
				}
				
				try
				{
					while(!sr.EndOfStream)
					{
						string sLine = sr.ReadLine().Trim();
						// The fields are mark, score, file name, from, to, subject, received ticks
						// and sent ticks. The limit of 9 keeps any extra tabs inside the ninth
						// token. Lines with fewer than 7 fields are skipped.
						string[] tokens = sLine.Split(new[] {'\t'},9);
						if (tokens.Length <= 6) continue;
						// Check, if the mail really does exist.
						if (!File.Exists(HlpMain.Config.BayesUndoPath + tokens[2])) continue;

						UndoDBRecord dbrec = new UndoDBRecord();
						// Only S and H map to a category; N or anything else loads as 0, meaning
						// not learned. SpamMark and NewSpamMark start out equal, so a record the
						// user does not edit is never relearned.
						if (tokens[0] == "S") dbrec.SpamMark=CBayesCheck.SPAMMARK_SPAM;
						else if (tokens[0] == "H") dbrec.SpamMark=CBayesCheck.SPAMMARK_HAM;
						else dbrec.SpamMark=0;
						dbrec.NewSpamMark = dbrec.SpamMark;
						dbrec.BayesScore = tokens[1];
						dbrec.FileName = tokens[2];
						dbrec.From = tokens[3];
						dbrec.To = tokens[4];
						dbrec.Subject = tokens[5];
						try
						{
							// The ticks are UTC, as SaveUndoDB writes them. The resulting DateTime
							// has an unspecified kind, which ToLocalTime treats as UTC. Ticks that
							// cannot be parsed fall back to the current time.
							dbrec.DateRcv = new DateTime(Convert.ToInt64(tokens[6]));
							dbrec.DateRcv = dbrec.DateRcv.ToLocalTime();
						}
						catch 
						{
							dbrec.DateRcv = DateTime.Now;
						}
						// Older files have no sent date
						if (tokens.Length >= 8)
						{
							try
							{
								dbrec.DateSent = new DateTime(Convert.ToInt64(tokens[7]));
								dbrec.DateSent = dbrec.DateSent.ToLocalTime();
							}
							catch 
							{
								dbrec.DateSent = DateTime.Now;
							}
						}
						else
						{
							dbrec.DateSent = DateTime.Now;
						}
						UndoDB.Add(dbrec);
					}										
				}
				catch
				{
				}
				try 
				{
					if (sr != null) sr.Close();
				} 
				catch
				{
				}
				return true;
			}
			finally 
			{
				System.Threading.Monitor.Exit(HlpMain.LockBayesUndoDB);
			}
		}
		
		/// <summary>
		/// Rewrites the whole index from UndoDB. With bLearn set, it also retrains the Bayes
		/// database for each record whose pending mark differs from the learned one. It returns
		/// true without writing anything when the list is empty. It returns false when connections
		/// are open, when the file cannot be created, or when any message's words cannot be loaded.
		/// </summary>
		private bool SaveUndoDB(bool bLearn)
		{
			if (UndoDB.Count == 0) return true;

			if (bLearn && Connection.GetConnectionCount() > 0)
			{
				MessageBox.Show(
					Lang.GetStr("BayesTrain.MsgModifyDBText","Es müssen alle Verbindungen beendet sein, bevor Änderungen an der Bayes-Datenbank vorgenommen werden können."),
					Lang.GetStr("BayesTrain.MsgModifyDBTitle","Bayes-Datenbank ändern"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The flag stays set while the index is rewritten and the database changes. The
			// finally block clears it and releases the lock, also on the early return false below.
			HlpMain.ThreadPoolServer.IdleCheckInProgress = true;
			System.Threading.Monitor.Enter(HlpMain.LockBayesUndoDB);
			StreamWriter sw=null;
			try 
			{
				string sBuffer="";
				bool bRes=true;
				try
				{
					Directory.CreateDirectory(HlpMain.Config.BayesUndoPath);
					// Passing false for append truncates the old index, so every record in UndoDB
					// must be written in the loop below or it is lost from the file.
					sw = new StreamWriter(HlpMain.Config.BayesPath + "Bayes.udb",false,System.Text.Encoding.UTF8);
				}
				catch 
				{
					return false;
				}
				if (bLearn)
				{
					this.slStatus.Text = Lang.GetStr("BayesTrain.slStatus.Learning","Nachrichten werden umgelernt...");
				}
				else
				{
					this.slStatus.Text = Lang.GetStr("BayesTrain.slStatus.Saving","Änderungen werden gespeichert...");
				}
				// Refresh paints the status text at once, because the loop below runs on the UI
				// thread without handling messages.
				this.sbMails.Refresh();
				foreach(UndoDBRecord dbrec in UndoDB)
				{
					if (dbrec.NewSpamMark == CBayesCheck.SPAMMARK_SPAM) sBuffer="S";
					else if (dbrec.NewSpamMark == CBayesCheck.SPAMMARK_HAM) sBuffer="H";
					else sBuffer="N";
				
					// Each line carries the new mark, so a saved record loads next time with that
					// mark as its learned one. Both times are stored as UTC ticks.
					sw.WriteLine(sBuffer + "\t" + dbrec.BayesScore+ "\t" + dbrec.FileName + "\t" +
						dbrec.From+ "\t" + dbrec.To+ "\t" + dbrec.Subject+ "\t" +
						dbrec.DateRcv.ToUniversalTime().Ticks.ToString()+ "\t" + dbrec.DateSent.ToUniversalTime().Ticks.ToString());
				
					if (bLearn)
					{
						// For example, a message learned as spam and now marked ham has its words
						// removed from the spam side and added to the ham side. SpamMark then
						// becomes ham, so a later save skips it. A message newly marked 0 only has
						// its words removed.
						if (dbrec.SpamMark == dbrec.NewSpamMark) continue;
						CBayesCheck bc = new CBayesCheck(null);
						// If the stored words cannot be loaded, the record keeps its old SpamMark,
						// so a later save in this session tries it again, and the method returns
						// false.
						if (!bc.LoadUndoWords(HlpMain.Config.BayesUndoPath + dbrec.FileName)) { bRes=false; continue; }
						if (dbrec.SpamMark == CBayesCheck.SPAMMARK_SPAM)
						{
							bc.RemoveWordsFromDB(ref HlpMain.BayesDB,CBayesCheck.SPAMMARK_SPAM);							
						}
						else if (dbrec.SpamMark == CBayesCheck.SPAMMARK_HAM)
						{
							bc.RemoveWordsFromDB(ref HlpMain.BayesDB,CBayesCheck.SPAMMARK_HAM);
						}
						if (dbrec.NewSpamMark != 0) bc.AddWordsToDB(ref HlpMain.BayesDB,dbrec.NewSpamMark);
						dbrec.SpamMark = dbrec.NewSpamMark;
					}
				}
				sw.Close();
				// privListChanged is cleared only when every relearn succeeded, so closing the
				// form still prompts after a partial failure.
				if (bRes) privListChanged=false;
				return bRes;
			}
			finally 
			{
				if (sw != null) sw.Close();
				HlpMain.ThreadPoolServer.IdleCheckInProgress = false;
				System.Threading.Monitor.Exit(HlpMain.LockBayesUndoDB);
				this.slStatus.Text = Lang.GetStr("BayesTrain.slStatus.Messages","{0} Nachrichten",UndoDB.Count.ToString());
			}
		}
		

		/// <summary>
		/// Gives the subject column all the width the other columns leave over. For example, a
		/// client width of 700 with the other columns at 60, 43, 125, 125 and 115 leaves 232.
		/// </summary>
		private void lvMails_Resize(object sender, EventArgs e)
		{
			this.colSubject.Width = this.lvMails.ClientSize.Width - this.colSH.Width - this.colScore.Width - this.colFrom.Width -
				this.colTo.Width - this.colDateRcv.Width;
			
		}

		/// <summary>
		/// KeyPreview is set on the form, so Escape closes it even when the list has focus. Closing
		/// still runs the unsaved-changes prompt in FormClosing.
		/// </summary>
		private void formBayesTrain_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode==Keys.Escape) this.Close();
		}

		/// <summary>
		/// Only the pending mark changes here; learning waits until SaveUndoDB(true) runs. The
		/// matching toolbar button shares this handler.
		/// </summary>
		private void pmnuMailsAsHam_Click(object sender, EventArgs e)
		{
			foreach(int iIndex in lvMails.SelectedIndices)
			{
				UndoDB[iIndex].NewSpamMark=CBayesCheck.SPAMMARK_HAM;
			}
			privListChanged=true;
			RefreshList();
		}

		private void pmnuMailsAsSpam_Click(object sender, EventArgs e)
		{
			foreach(int iIndex in lvMails.SelectedIndices)
			{
				UndoDB[iIndex].NewSpamMark=CBayesCheck.SPAMMARK_SPAM;
			}
			privListChanged=true;
			RefreshList();
		}

		/// <summary>
		/// A mark of 0 means the message is not learned: on save its words are removed from the old
		/// category and added to none.
		/// </summary>
		private void pmnuMailsAsNone_Click(object sender, EventArgs e)
		{
			foreach(int iIndex in lvMails.SelectedIndices)
			{
				UndoDB[iIndex].NewSpamMark=0;
			}
			privListChanged=true;
			RefreshList();
		}

		private void pmnuMailsSave_Click(object sender, EventArgs e)
		{
			if (!SaveUndoDB(true))
			{
				MessageBox.Show(
					Lang.GetStr("BayesTrain.MsgSaveChangesErrText","Die Änderungen konnten nicht übernommen werden."),
					Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle","Änderungen übernehmen"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Confirms the selected messages. Pending changes are learned first. Then each selected
		/// message's stored copy is deleted, its record is dropped from UndoDB, and the index is
		/// rewritten without relearning.
		/// </summary>
		private void pmnuMailsRemove_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(
				Lang.GetStr("BayesTrain.MsgRemoveText","Möchten Sie die ausgewählten Nachrichten genehmigen und alle ausstehenden Änderungen speichern?\r\nSie können diese Aktion nicht mehr rückgängig machen."),
				Lang.GetStr("BayesTrain.MsgRemoveTitle","Nachrichten genehmigen"),
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) return;

			if (privListChanged)
			{
				if (!SaveUndoDB(true))
				{
					MessageBox.Show(
						Lang.GetStr("BayesTrain.MsgSaveChangesErrText","Die Änderungen konnten nicht übernommen werden."),
						Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle","Änderungen übernehmen"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			// Walking backwards keeps the indices still to visit valid while RemoveAt shifts later
			// records down; row i maps to UndoDB[i].
			for(int i=lvMails.Items.Count -1; i>-1; i--)
			{
				if (!lvMails.Items[i].Selected) continue;
				try 
				{
					if (File.Exists(HlpMain.Config.BayesUndoPath + this.UndoDB[i].FileName)) 
						File.Delete(HlpMain.Config.BayesUndoPath + this.UndoDB[i].FileName);
				} 
				catch 
				{
					// A message whose copy cannot be deleted stays in the list.
					continue;
				}
				this.UndoDB.RemoveAt(i);
			}
			if (!SaveUndoDB(false))
			{
				MessageBox.Show(
					Lang.GetStr("BayesTrain.MsgSaveChangesErrText","Die Änderungen konnten nicht übernommen werden."),
					Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle","Änderungen übernehmen"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			RefreshList();
			// The form closes once nothing is left to review.
			if (this.lvMails.Items.Count == 0) this.Close();
		}

		/// <summary>
		/// Learns any pending changes first, then clears all records and leaves emptying the
		/// message store and the index to the CBayesCheck helpers.
		/// </summary>
		private void pmnuMailsRemoveAll_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(
				Lang.GetStr("BayesTrain.MsgRemoveAllText","Möchten Sie die ausgewählten Nachrichten genehmigen und alle ausstehenden Änderungen speichern?\r\nSie können diese Aktion nicht mehr rückgängig machen."),
				Lang.GetStr("BayesTrain.MsgRemoveAllTitle","Alle Nachrichten genehmigen"),
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) return;

			if (privListChanged)
			{
				if (!SaveUndoDB(true))
				{
					MessageBox.Show(
						Lang.GetStr("BayesTrain.MsgSaveChangesErrText","Die Änderungen konnten nicht übernommen werden."),
						Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle","Änderungen übernehmen"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			UndoDB.Clear();
			if (!CBayesCheck.BayesUndoCleanMessageStore(true,true))
			{
				MessageBox.Show(
					Lang.GetStr("BayesTrain.MsgSaveChangesErrText","Die Änderungen konnten nicht übernommen werden."),
					Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle","Änderungen übernehmen"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			if (!CBayesCheck.BayesUndoCleanDB())
			{
				MessageBox.Show(
					Lang.GetStr("BayesTrain.MsgSaveChangesErrText","Die Änderungen konnten nicht übernommen werden."),
					Lang.GetStr("BayesTrain.MsgSaveChangesErrTitle","Änderungen übernehmen"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			RefreshList();
			if (this.lvMails.Items.Count == 0) this.Close();
		}

		/// <summary>
		/// The mark handlers set this flag, and a fully successful SaveUndoDB clears it.
		/// FormClosing prompts only while it is true.
		/// </summary>
		private bool privListChanged=false;
		/// <summary>
		/// Yes closes the form only if saving and learning succeed, No discards the changes, and
		/// Cancel keeps the form open.
		/// </summary>
		private void formBayesTrain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (privListChanged)
			{
				DialogResult resDialog = MessageBox.Show(
					Lang.GetStr("BayesTrain.MsgSaveChangesText","Möchten Sie die Änderungen jetzt speichern?"),
					Lang.GetStr("BayesTrain.MsgSaveChangesTitle","Änderungen Speichern"),
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

				if (resDialog == DialogResult.No)
				{
					e.Cancel=false;
				}
				else if (resDialog == DialogResult.Yes)
				{
					e.Cancel = !SaveUndoDB(true);
				}
				else
				{
					e.Cancel=true;
				}
			}
		}

		private void pmnuMailsSelAll_Click(object sender, EventArgs e)
		{
			for(int i=0;i<this.lvMails.Items.Count;i++)
				this.lvMails.Items[i].Selected=true;
		}

		/// <summary>
		/// Sorts UndoDB in place and remembers the field and the direction, so that
		/// lvMails_ColumnClick can toggle them. It returns false if sorting throws.
		/// </summary>
		public bool SortUndoList(string sFieldName, bool bDescending)
		{
			try
			{
				if (bDescending)
				{
					UndoComparerDesc cd = new UndoComparerDesc(sFieldName);
					UndoDB.Sort(cd);
					privLastSortColumnDescending=true;
				}
				else
				{
					UndoComparerAsc ca=new UndoComparerAsc(sFieldName);
					UndoDB.Sort(ca);
					privLastSortColumnDescending=false;
				}
				privLastSortedColumn=sFieldName;
				return true;
			}
			catch 
			{
				return false;
			}
		}

		private string privLastSortedColumn="";
		private bool privLastSortColumnDescending=false;
		/// <summary>
		/// The column Tag values are the field names the comparers know. Clicking the sorted column
		/// again flips the direction, and any other column starts with the ascending comparer.
		/// Refresh then repaints the rows from the reordered UndoDB.
		/// </summary>
		private void lvMails_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			string col = lvMails.Columns[e.Column].Tag.ToString().ToUpper();
			bool sd = false;
			if (col == privLastSortedColumn) sd = !privLastSortColumnDescending;
			SortUndoList(col,sd);
			lvMails.Refresh();
		}

		private void lvMails_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			UpdateControls();
		}

		private void lvMails_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Marking and confirming need a selection, while save, confirm all and select all need a
		/// non-empty list. The toolbar buttons copy the state of the matching menu items.
		/// </summary>
		private void UpdateControls()
		{
			bool bItemSelected = (this.lvMails.SelectedIndices.Count >0);
			bool bListVisible = (this.lvMails.Items.Count > 0);
			this.pmnuMailsAsHam.Enabled = bItemSelected;
			this.pmnuMailsAsSpam.Enabled = bItemSelected;
			this.pmnuMailsAsNone.Enabled = bItemSelected;
			this.pmnuMailsRemove.Enabled = bItemSelected;
			this.pmnuMailsSave.Enabled = bListVisible;
			this.pmnuMailsRemoveAll.Enabled = bListVisible;
			this.pmnuMailsSelAll.Enabled = bListVisible;
			this.tbMailsAsHam.Enabled = this.pmnuMailsAsHam.Enabled;
			this.tbMailsAsSpam.Enabled = this.pmnuMailsAsSpam.Enabled;
			this.tbMailsAsNone.Enabled = this.pmnuMailsAsNone.Enabled;
			this.tbMailsRemove.Enabled = this.pmnuMailsRemove.Enabled;
			this.tbMailsSave.Enabled = this.pmnuMailsSave.Enabled;
			this.tbMailsRemoveAll.Enabled = this.pmnuMailsRemoveAll.Enabled;
		}
		/// <summary>
		/// Resyncs the virtual list with UndoDB after its size or order has changed, makes sure
		/// some row is selected and visible, and refits the columns.
		/// </summary>
		private void RefreshList()
		{
			int iSelectIndex=0;
			if (lvMails.SelectedIndices.Count == 1)
			{
				iSelectIndex = lvMails.SelectedIndices[0];
			}
			// Scrolls to the first row while the old virtual size is still in effect, before the
			// size is reset to the record count.
			if (UndoDB.Count>0 & lvMails.VirtualListSize > 0) lvMails.EnsureVisible(0);
			this.lvMails.VirtualListSize = UndoDB.Count;
			this.lvMails.Refresh();
			this.slStatus.Text = Lang.GetStr("BayesTrain.slStatus.Messages","{0} Nachrichten",UndoDB.Count.ToString());
			if (UndoDB.Count > 0)
			{
				if (iSelectIndex >= UndoDB.Count) iSelectIndex = UndoDB.Count -1;
				if (lvMails.SelectedIndices.Count == 0)
				{
					// With no selection left, for example after the selected rows were removed,
					// the first row is selected and focused.
					this.lvMails.SelectedIndices.Add(0);
					this.lvMails.FocusedItem = lvMails.Items[0];
				}
				if (this.lvMails.FocusedItem != null) lvMails.EnsureVisible(lvMails.FocusedItem.Index);
				else this.lvMails.EnsureVisible(0);
			}
			UpdateControls();
			if (UndoDB.Count > 0)
			{
				// Auto-sizing runs only while rows exist; afterwards the subject column takes the
				// remaining width, the same way lvMails_Resize computes it.
				colSH.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
				this.colScore.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
				this.colDateRcv.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			}
			this.colSubject.Width = this.lvMails.ClientSize.Width - this.colSH.Width - this.colScore.Width - this.colFrom.Width -
				this.colTo.Width - this.colDateRcv.Width;
		}

		/// <summary>
		/// SpamMark is the category the message's words are currently learned under, and
		/// NewSpamMark is the user's pending choice. The two differ only until SaveUndoDB(true)
		/// relearns the record.
		/// </summary>
		public class UndoDBRecord
		{
			public int SpamMark;
			public int NewSpamMark;
			public string BayesScore;
			public string FileName;
			public string From;
			public string To;
			public string Subject;
			public DateTime DateRcv;
			public DateTime DateSent;
		}

		/// <summary>
		/// In this comparer DATERCV orders the newest message first, and ties on SH, SCORE, FROM,
		/// TO and SUBJECT also put the newer message first. An unknown field name makes every pair
		/// compare as equal.
		/// </summary>
		internal class UndoComparerAsc : IComparer<UndoDBRecord>
		{
			string privFieldName="";
			public UndoComparerAsc (string sFieldName) 
			{
				privFieldName=sFieldName.ToUpper();
			}

			public int Compare(UndoDBRecord x, UndoDBRecord y)
			{
				if (privFieldName == "SH")
				{
					if (x.NewSpamMark==y.NewSpamMark) return y.DateRcv.CompareTo(x.DateRcv);
					return x.NewSpamMark.CompareTo(y.NewSpamMark);
				}
				else if (privFieldName == "SCORE")
				{
					if (x.BayesScore==y.BayesScore) return y.DateRcv.CompareTo(x.DateRcv);
					// Empty or unparsable scores become -4294967295 and sort before every parsed
					// score. Scores compare as numbers, so "9" comes before "10".
					long lXScore = -4294967295;
					long lYScore = -4294967295;
					if (x.BayesScore != "")
					{
						try 
						{
							lXScore=Convert.ToInt64(x.BayesScore);
						}
						catch 
						{
						}
					}
					if (y.BayesScore != "")
					{
						try 
						{
							lYScore=Convert.ToInt64(y.BayesScore);
						}
						catch 
						{
						}
					}
					return lXScore.CompareTo(lYScore);

				}
				else if (privFieldName == "FROM")
				{
					if (x.From==y.From) return y.DateRcv.CompareTo(x.DateRcv);
					return x.From.CompareTo(y.From);
				}
				else if (privFieldName == "TO")
				{
					if (x.To==y.To) return y.DateRcv.CompareTo(x.DateRcv);
					return x.To.CompareTo(y.To);
				}
				else if (privFieldName == "SUBJECT")
				{
					if (x.Subject==y.Subject) return y.DateRcv.CompareTo(x.DateRcv);
					return x.Subject.CompareTo(y.Subject);
				}
				else if (privFieldName == "DATERCV")
				{
					// Equal receive times fall back to subject order.
					if (x.DateRcv==y.DateRcv) return x.Subject.CompareTo(y.Subject);
					return y.DateRcv.CompareTo(x.DateRcv);
				}
				return 0;
			}
		}
		/// <summary>
		/// Mirrors UndoComparerAsc with every comparison reversed. DATERCV orders the oldest
		/// message first, ties go to the older message, and unparsable scores come last.
		/// </summary>
		internal class UndoComparerDesc : IComparer<UndoDBRecord>
		{
			string privFieldName="";
			public UndoComparerDesc (string sFieldName) 
			{
				privFieldName=sFieldName.ToUpper();
			}

			public int Compare(UndoDBRecord x, UndoDBRecord y)
			{
				if (privFieldName == "SH")
				{
					if (x.NewSpamMark==y.NewSpamMark) return x.DateRcv.CompareTo(y.DateRcv);
					return y.NewSpamMark.CompareTo(x.NewSpamMark);
				}
				else if (privFieldName == "SCORE")
				{
					if (x.BayesScore==y.BayesScore) return x.DateRcv.CompareTo(y.DateRcv);
					long lXScore = -4294967295;
					long lYScore = -4294967295;
					if (x.BayesScore != "")
					{
						try 
						{
							lXScore=Convert.ToInt64(x.BayesScore);
						}
						catch 
						{
						}
					}
					if (y.BayesScore != "")
					{
						try 
						{
							lYScore=Convert.ToInt64(y.BayesScore);
						}
						catch 
						{
						}
					}
					return lYScore.CompareTo(lXScore);

				}
				else if (privFieldName == "FROM")
				{
					if (x.From==y.From) return x.DateRcv.CompareTo(y.DateRcv);
					return y.From.CompareTo(x.From);
				}
				else if (privFieldName == "TO")
				{
					if (x.To==y.To) return x.DateRcv.CompareTo(y.DateRcv);
					return y.To.CompareTo(x.To);
				}
				else if (privFieldName == "SUBJECT")
				{
					if (x.Subject==y.Subject) return x.DateRcv.CompareTo(y.DateRcv); 
					return y.Subject.CompareTo(x.Subject);
				}
				else if (privFieldName == "DATERCV")
				{
					if (x.DateRcv==y.DateRcv) return y.Subject.CompareTo(x.Subject);
					return x.DateRcv.CompareTo(y.DateRcv);
				}
				return 0;
			}
		}
	}
}
