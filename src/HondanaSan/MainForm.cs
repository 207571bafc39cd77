/*
 * Keeps the item grid's DataTable in step with the [Items] table reached through MySettings' read
 * and write connections. Assigning CurrentListBookItems builds the list's view table and hands it
 * to CurrentDataTable. That setter attaches one of two handler pairs, chosen by the table's first
 * primary-key column: one for Asin or EAN keyed tables, one for RecordID keyed tables. RowChanged
 * handlers look up stored tags for added rows, and ColumnChanging handlers turn edits of Tag or
 * IsDataBase into INSERT, UPDATE or DELETE statements. The shared _suspendDataBaseWrite counter
 * stops the handlers' own writes to Tag, IsDataBase and RecordID from causing another database
 * write. The remaining properties copy settings into menu checks, grid columns, the tray icon and
 * the timer.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml.Xsl;
using HondanaSan.Properties;
using System.Drawing;
using System.Collections.Generic;

namespace HondanaSan
{
	/// <summary>
	/// MainForm の概要の説明です。
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		private Dictionary<string, string> _messageQueue = new Dictionary<string, string>();
		private Point _preTreeViewDragPosition = Point.Empty;
		private int _preTreeViewDragPositionTick;
		/// <summary>
		/// Read by the CurrentListBookItems setter, so it must be assigned before any non-null list
		/// is set.
		/// </summary>
		private RootBookFolder _rootBookFolder;
		/// <summary>
		/// Backing field for CurrentListBookItems; the Asin handler also reads the list through
		/// that property to add the search title as a tag.
		/// </summary>
		private BaseBookItems _currentListBookItems;
		private DataTable _currentDataTable;
		private DataRow _itemLookUpRow;
		private BalloonToolTip _balloon;
		/// <summary>
		/// Reentrancy counter. While it is non-zero, both ColumnChanging handlers return early for
		/// Tag and IsDataBase changes, so values the handlers put into a row are kept in the row
		/// and not written to the database again. Every increment is paired with a decrement in a
		/// finally block, so a thrown exception cannot leave it raised.
		/// </summary>
		private int _suspendDataBaseWrite;
		/// <summary>
		/// These three fonts are created on first use from the owning control's font and then
		/// reused.
		/// </summary>
		private Font _tabControlUnderlineFont;
		private Font _treeViewUnderlineFont;
		private Font _dataGridViewStrikeoutFont;
		private bool _isInitializing;
		private bool _isInitialized;
		private bool _isInitializeWindowSized;
		
		/// <summary>
		/// Handler for tables keyed on Asin or EAN. When the other identifier column changes, it
		/// links the row to a stored item. When Tag or IsDataBase changes, it writes the change to
		/// [Items], adding the creator, search-title and product-type tags the settings enable.
		/// </summary>
		private void _currentDataTable_ColumnChanging_Asin(object sender, DataColumnChangeEventArgs e)
		{
			// PrimaryKey[0] is safe because the CurrentDataTable setter attaches this handler only
			// to tables with at least one key column.
			if ((e.Column.Table.PrimaryKey[0].ColumnName == "Asin" && e.Column.ColumnName == "EAN")
				|| (e.Column.Table.PrimaryKey[0].ColumnName == "EAN" && e.Column.ColumnName == "Asin"))
			{
				try
				{
					int? recordID = null;
					// Any value that is not an int, such as DBNull, counts as "not linked yet".
					if (e.Row["RecordID"] is int)
						recordID = (int)e.Row["RecordID"];
					
					if (recordID == null)
					{
						string tag;
						// Worked case: in an Asin-keyed table, entering EAN value X runs
						// GetEAN2Tag, which queries ID "EAN:X". In an EAN-keyed table, an Asin
						// edit queries "ASIN:" plus the value.
						if (e.Column.Table.PrimaryKey[0].ColumnName == "Asin")
							tag = GetEAN2Tag(e.ProposedValue as string, out recordID);
						else
							tag = GetAsin2Tag(e.ProposedValue as string, out recordID);
							
						if (recordID != null)
						{
							try
							{
								// Raised so the IsDataBase and Tag assignments below, which raise
								// ColumnChanging again, fall into the early return at the
								// Tag/IsDataBase branch instead of writing back what was just
								// read.
								_suspendDataBaseWrite++;
								e.Row["IsDataBase"] = true;
								e.Row["RecordID"] = recordID;
								if (!string.IsNullOrEmpty(tag))
									e.Row["Tag"] = tag;
							}								
							finally
							{
								_suspendDataBaseWrite--;
							}
						}
					}
				}
				catch
				{
				}
			}
			else if (e.Column.ColumnName == "Tag" || e.Column.ColumnName == "IsDataBase")
			{
				// Nested changes made by this form's own handlers stop here.
				if (_suspendDataBaseWrite != 0)
					return;
					
				try
				{
					_suspendDataBaseWrite++;
					// Retry loop. A successful pass ends at the break after the branches. On an
					// exception the user picks OK to run the whole body again, or Cancel to keep
					// the column's old value.
					while (true)
					{
						try
						{
							if (e.Column.ColumnName == "Tag")
							{
								// MonoのDataGridViewはCellParsingを起こさないので、入力されたタグはここで整える
								if (Type.GetType("Mono.Runtime") != null && dataGridView1.IsCurrentCellInEditMode && e.ProposedValue is string)
									e.ProposedValue = TagTextBuilder.CreateTagText((string)e.ProposedValue);
								// Each non-empty line of Creater becomes a tag word. "A\r\nB"
								// splits into "A" and "B", because RemoveEmptyEntries drops the
								// empty piece between \r and \n.
								if (MySettings.Instance.EnableCreaterAutoTag && !string.IsNullOrEmpty(e.Row["Creater"] as string))
								{
									string[] creaters = ((string)e.Row["Creater"]).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
									foreach (string creater in creaters)
										e.ProposedValue = TagTextBuilder.TagTextAdd(e.ProposedValue as string, TagTextBuilder.CreateTagWord(creater));
								}
									
								if (MySettings.Instance.EnableSearchItemAutoTag && CurrentListBookItems is SearchBookItems)
									e.ProposedValue = TagTextBuilder.TagTextAdd(e.ProposedValue as string, TagTextBuilder.CreateTagWord(CurrentListBookItems.Title));
									
								if (MySettings.Instance.EnableTypeAutoTag && !string.IsNullOrEmpty(e.Row["ProductGroup"] as string))
									e.ProposedValue = TagTextBuilder.TagTextAdd(e.ProposedValue as string, TagTextBuilder.CreateTagWord((string)e.Row["ProductGroup"]));
									
								// Both values are read after the auto-tags have been added, so
								// auto-tags alone can make them differ and trigger a write.
								string oldValue = e.Row[e.Column] as string;
								string newValue = e.ProposedValue as string;
								bool isDataBase = (e.Row["IsDataBase"] as bool?) ?? false;
								// A row not yet stored gets a full INSERT when the new tag text is
								// non-empty. Otherwise any change of text runs the UPDATE below,
								// keyed on the row's RecordID.
								if (!isDataBase && !string.IsNullOrEmpty(e.ProposedValue as string))
								{
									//スットックリストへ登録
									DateTime updateDate = DateTime.MinValue;
									if (e.Row["UpdateDate"] is DateTime)
									{
										updateDate = (DateTime)e.Row["UpdateDate"];
										// Worked case: 12:00:00.750 minus 750 ms gives
										// 12:00:00.000.
										updateDate = updateDate.AddMilliseconds(-updateDate.Millisecond); // Excelに書式保存できないので、ミリ秒を省略
									}
									
									string id;
									// EAN takes precedence over ASIN. This gives the same
									// "EAN:"/"ASIN:" form that GetID2Tag searches, so later
									// lookups find this record.
									if (!string.IsNullOrEmpty(e.Row["EAN"] as string))
										id = "EAN:" + e.Row["EAN"];
									else
										id = "ASIN:" + e.Row["Asin"];

									// The ? placeholders are positional, so the twelve parameters
									// must be added and filled in the same order as the column
									// list.
									DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
									command.CommandText = "INSERT INTO [Items] (ID, Tag,UpdateDate,Title,DetailPageURL,Thumbnail,Creater,Publisher,PublicationDate,Price,Type,AddDate) VALUES (?,?,?,?,?,?,?,?,?,?,?,?)";
									for (int i = 0; i != 12; i++)
										command.Parameters.Add(command.CreateParameter());
									command.Parameters[0].DbType = DbType.String;
									command.Parameters[1].DbType = DbType.String;
									command.Parameters[2].DbType = DbType.DateTime;
									command.Parameters[3].DbType = DbType.String;
									command.Parameters[4].DbType = DbType.String;
									command.Parameters[5].DbType = DbType.String;
									command.Parameters[6].DbType = DbType.String;
									command.Parameters[7].DbType = DbType.String;
									command.Parameters[8].DbType = DbType.String;
									command.Parameters[9].DbType = DbType.Int32;
									command.Parameters[10].DbType = DbType.String;
									command.Parameters[11].DbType = DbType.Date;
									
									command.Parameters[0].Value = id;
									command.Parameters[1].Value = e.ProposedValue;
									// With no UpdateDate in the row, NULL is stored in place of
									// the DateTime.MinValue default.
									command.Parameters[2].Value = e.Row["UpdateDate"] is DateTime ? (object)updateDate : DBNull.Value;
									command.Parameters[3].Value = e.Row["Title"];
									command.Parameters[4].Value = e.Row["DetailPageURL"];
									command.Parameters[5].Value = e.Row["Thumbnail"];
									command.Parameters[6].Value = e.Row["Creater"];
									command.Parameters[7].Value = e.Row["Publisher"];
									command.Parameters[8].Value = e.Row["PublicationDate"];
									command.Parameters[9].Value = e.Row["Price"];
									command.Parameters[10].Value = e.Row["ProductGroup"];
									command.Parameters[11].Value = DateTime.Today;
									command.ExecuteNonQuery();
									// The nested IsDataBase change returns early because the
									// counter is already raised, so it does not insert a second
									// time.
									e.Row["IsDataBase"] = true;
									// LastInsertRecordID is read right after ExecuteNonQuery,
									// before any other command runs on the connection.
									e.Row["RecordID"] = MySettings.Instance.LastInsertRecordID;
								}
								else if (oldValue != newValue)
								{
									DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
									command.CommandText = "UPDATE [Items] SET Tag = ? WHERE RecordID=?;";
									for (int i = 0; i != 2; i++)
										command.Parameters.Add(command.CreateParameter());
									command.Parameters[0].DbType = DbType.String;
									command.Parameters[1].DbType = DbType.Int32;
									// An empty or null tag is stored as NULL, not as an empty
									// string.
									command.Parameters[0].Value = string.IsNullOrEmpty(newValue) ? DBNull.Value : (object)newValue;
									command.Parameters[1].Value = e.Row["RecordID"];
									command.ExecuteNonQuery();
								}
							}
							else if (e.Column.ColumnName == "IsDataBase")
							{					
								// A null or DBNull flag counts as false, so a first check of an
								// unlinked row reads false to true.
								bool oldValue = (e.Row[e.Column] as bool?) ?? false;
								bool newValue = (e.ProposedValue as bool?) ?? false;
								if (oldValue != newValue)
								{
									// Unchecking deletes the stored record, then clears RecordID
									// and Tag in the row. These nested changes stay out of the
									// database because the counter is raised.
									if (oldValue && !newValue)
									{
										//データベース削除
										DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
										command.CommandText = "DELETE FROM [Items] WHERE RecordID=?";
										command.Parameters.Add(command.CreateParameter());
										command.Parameters[0].DbType = DbType.Int32;
										command.Parameters[0].Value = e.Row["RecordID"];
										command.ExecuteNonQuery();
										e.Row["RecordID"] = DBNull.Value;
										e.Row["Tag"] = null;
									}
									else
									{
										//スットックリストへ登録
										string tag = null;
										
										if (MySettings.Instance.EnableCreaterAutoTag && !string.IsNullOrEmpty(e.Row["Creater"] as string))
										{
											string[] creaters = ((string)e.Row["Creater"]).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
											foreach (string creater in creaters)
												tag = TagTextBuilder.TagTextAdd(tag, TagTextBuilder.CreateTagWord(creater));
										}
											
										if (MySettings.Instance.EnableSearchItemAutoTag && CurrentListBookItems is SearchBookItems)
											tag = TagTextBuilder.TagTextAdd(tag, TagTextBuilder.CreateTagWord(CurrentListBookItems.Title));
											
										if (MySettings.Instance.EnableTypeAutoTag && !string.IsNullOrEmpty(e.Row["ProductGroup"] as string))
											tag = TagTextBuilder.TagTextAdd(tag, TagTextBuilder.CreateTagWord((string)e.Row["ProductGroup"]));

										DateTime updateDate = DateTime.MinValue;
										if (e.Row["UpdateDate"] is DateTime)
										{
											updateDate = (DateTime)e.Row["UpdateDate"];
											updateDate = updateDate.AddMilliseconds(-updateDate.Millisecond); // Excelに書式保存できないので、ミリ秒を省略
										}
										
										string id;
										if (!string.IsNullOrEmpty(e.Row["EAN"] as string))
											id = "EAN:" + e.Row["EAN"];
										else
											id = "ASIN:" + e.Row["Asin"];
											
										DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
										command.CommandText = "INSERT INTO [Items] (ID,Tag,UpdateDate,Title,DetailPageURL,Thumbnail,Creater,Publisher,PublicationDate,Price,Type,AddDate) VALUES (?,?,?,?,?,?,?,?,?,?,?,?)";
										for (int i = 0; i != 12; i++)
											command.Parameters.Add(command.CreateParameter());
										command.Parameters[0].DbType = DbType.String;
										command.Parameters[1].DbType = DbType.String;
										command.Parameters[2].DbType = DbType.DateTime;
										command.Parameters[3].DbType = DbType.String;
										command.Parameters[4].DbType = DbType.String;
										command.Parameters[5].DbType = DbType.String;
										command.Parameters[6].DbType = DbType.String;
										command.Parameters[7].DbType = DbType.String;
										command.Parameters[8].DbType = DbType.String;
										command.Parameters[9].DbType = DbType.Int32;
										command.Parameters[10].DbType = DbType.String;
										command.Parameters[11].DbType = DbType.Date;
										
										command.Parameters[0].Value = id;
										command.Parameters[1].Value = string.IsNullOrEmpty(tag) ? DBNull.Value : (object)tag;
										command.Parameters[2].Value = e.Row["UpdateDate"] is DateTime ? (object)updateDate : DBNull.Value;
										command.Parameters[3].Value = e.Row["Title"];
										command.Parameters[4].Value = e.Row["DetailPageURL"];
										command.Parameters[5].Value = e.Row["Thumbnail"];
										command.Parameters[6].Value = e.Row["Creater"];
										command.Parameters[7].Value = e.Row["Publisher"];
										command.Parameters[8].Value = e.Row["PublicationDate"];
										command.Parameters[9].Value = e.Row["Price"];
										command.Parameters[10].Value = e.Row["ProductGroup"];
										command.Parameters[11].Value = DateTime.Today;
										command.ExecuteNonQuery();
										e.Row["RecordID"] = MySettings.Instance.LastInsertRecordID;
										// The generated tag is copied into the row after the
										// insert, so the grid shows what was stored.
										e.Row["Tag"] = tag;
									}
								}
							}
							break;
						}
						catch (Exception ex)
						{
							// OK repeats the whole pass, including the auto-tag steps, against the
							// row's current values.
							if (DialogResult.OK == MessageBox.Show("データベースを変更出来ませんでした｡\r\n" + ex.Message + "\r\n再実行しますか?", "エラー", MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
								continue;
							// Setting ProposedValue back to the current value leaves the column
							// unchanged when the change is committed.
							e.ProposedValue = e.Row[e.Column];
							break;
						}
					}
				}
				finally
				{
					_suspendDataBaseWrite--;
				}
			}
		}

		/// <summary>
		/// Handler for tables keyed on RecordID. Unlike the Asin handler, it adds no auto-tags on a
		/// Tag edit, takes ID and AddDate from the row, and deletes the DataRow itself when
		/// IsDataBase is cleared.
		/// </summary>
		private void _currentDataTable_ColumnChanging_RecordID(object sender, DataColumnChangeEventArgs e)
		{
			if (e.Column.ColumnName != "Tag" && e.Column.ColumnName != "IsDataBase")
				return;
			if (_suspendDataBaseWrite != 0)
				return;
				
			try
			{
				_suspendDataBaseWrite++;
				while (true)
				{
					try
					{
						if (e.Column.ColumnName == "Tag")
						{
							// MonoのDataGridViewはCellParsingを起こさないので、入力されたタグはここで整える
							if (Type.GetType("Mono.Runtime") != null && dataGridView1.IsCurrentCellInEditMode && e.ProposedValue is string)
								e.ProposedValue = TagTextBuilder.CreateTagText((string)e.ProposedValue);
							string oldValue = e.Row[e.Column] as string;
							string newValue = e.ProposedValue as string;
							bool isDataBase = (e.Row["IsDataBase"] as bool?) ?? false;
							// Same insert rule as the Asin handler: an unstored row with non-empty
							// tag text is inserted whole, and any other text change becomes an
							// UPDATE.
							if (!isDataBase && !string.IsNullOrEmpty(e.ProposedValue as string))
							{
								DateTime updateDate = DateTime.MinValue;
								if (e.Row["UpdateDate"] is DateTime)
								{
									updateDate = (DateTime)e.Row["UpdateDate"];
									updateDate = updateDate.AddMilliseconds(-updateDate.Millisecond); // Excelに書式保存できないので、ミリ秒を省略
								}
								
								DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
								command.CommandText = "INSERT INTO [Items] (ID,Tag,UpdateDate,Title,DetailPageURL,Thumbnail,Creater,Publisher,PublicationDate,Price,Type,AddDate) VALUES (?,?,?,?,?,?,?,?,?,?,?,?)";
								for (int i = 0; i != 12; i++)
									command.Parameters.Add(command.CreateParameter());
								command.Parameters[0].DbType = DbType.String;
								command.Parameters[1].DbType = DbType.String;
								command.Parameters[2].DbType = DbType.DateTime;
								command.Parameters[3].DbType = DbType.String;
								command.Parameters[4].DbType = DbType.String;
								command.Parameters[5].DbType = DbType.String;
								command.Parameters[6].DbType = DbType.String;
								command.Parameters[7].DbType = DbType.String;
								command.Parameters[8].DbType = DbType.String;
								command.Parameters[9].DbType = DbType.Int32;
								command.Parameters[10].DbType = DbType.String;
								command.Parameters[11].DbType = DbType.Date;
								// The row's own ID column is used as stored, with no "EAN:" or
								// "ASIN:" prefix added here.
								command.Parameters[0].Value = e.Row["ID"];
								command.Parameters[1].Value = string.IsNullOrEmpty(newValue) ? DBNull.Value : (object)newValue;
								command.Parameters[2].Value = e.Row["UpdateDate"] is DateTime ? (object)updateDate : DBNull.Value;
								command.Parameters[3].Value = e.Row["Title"];
								command.Parameters[4].Value = e.Row["DetailPageURL"];
								command.Parameters[5].Value = e.Row["Thumbnail"];
								command.Parameters[6].Value = e.Row["Creater"];
								command.Parameters[7].Value = e.Row["Publisher"];
								command.Parameters[8].Value = e.Row["PublicationDate"];
								command.Parameters[9].Value = e.Row["Price"];
								command.Parameters[10].Value = e.Row["ProductGroup"];
								// AddDate comes from the row, so a re-inserted item keeps its
								// recorded add date and does not get today's date.
								command.Parameters[11].Value = e.Row["AddDate"];
								command.ExecuteNonQuery();
								e.Row["IsDataBase"] = true;
								e.Row["RecordID"] = MySettings.Instance.LastInsertRecordID;
							}
							else if (oldValue != newValue)
							{
								DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
								command.CommandText = "UPDATE [Items] SET Tag = ? WHERE RecordID=?;";
								for (int i = 0; i != 2; i++)
									command.Parameters.Add(command.CreateParameter());
								command.Parameters[0].DbType = DbType.String;
								command.Parameters[1].DbType = DbType.Int32;
								command.Parameters[0].Value = string.IsNullOrEmpty(newValue) ? DBNull.Value : (object)newValue;
								command.Parameters[1].Value = e.Row["RecordID"];
								command.ExecuteNonQuery();
							}
						}
						else if (e.Column.ColumnName == "IsDataBase")
						{					
							bool oldValue = (e.Row[e.Column] as bool?) ?? false;
							bool newValue = (e.ProposedValue as bool?) ?? false;
							if (oldValue != newValue)
							{
								if (oldValue && !newValue)
								{
									//データベース削除
									DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
									command.CommandText = "DELETE FROM [Items] WHERE RecordID=?";
									command.Parameters.Add(command.CreateParameter());
									command.Parameters[0].DbType = DbType.Int32;
									command.Parameters[0].Value = e.Row["RecordID"];
									command.ExecuteNonQuery();
									// The row is removed from the view table as well as from the
									// database.
									e.Row.Delete();
								}
								else
								{
									//スットックリストへ登録
									DateTime updateDate = DateTime.MinValue;
									if (e.Row["UpdateDate"] is DateTime)
									{
										updateDate = (DateTime)e.Row["UpdateDate"];
										updateDate = updateDate.AddMilliseconds(-updateDate.Millisecond); // Excelに書式保存できないので、ミリ秒を省略
									}
									
									DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
									// This insert has no Tag column, so every index after ID is
									// one lower than in the other inserts: UpdateDate is at 1,
									// Price at 8 and AddDate at 10.
									command.CommandText = "INSERT INTO [Items] (ID,UpdateDate,Title,DetailPageURL,Thumbnail,Creater,Publisher,PublicationDate,Price,Type,AddDate) VALUES (?,?,?,?,?,?,?,?,?,?,?)";
									for (int i = 0; i != 11; i++)
										command.Parameters.Add(command.CreateParameter());
									command.Parameters[0].DbType = DbType.String;
									command.Parameters[1].DbType = DbType.DateTime;
									command.Parameters[2].DbType = DbType.String;
									command.Parameters[3].DbType = DbType.String;
									command.Parameters[4].DbType = DbType.String;
									command.Parameters[5].DbType = DbType.String;
									command.Parameters[6].DbType = DbType.String;
									command.Parameters[7].DbType = DbType.String;
									command.Parameters[8].DbType = DbType.Int32;
									command.Parameters[9].DbType = DbType.String;
									command.Parameters[10].DbType = DbType.Date;
									command.Parameters[0].Value = e.Row["ID"];
									command.Parameters[1].Value = e.Row["UpdateDate"] is DateTime ? (object)updateDate : DBNull.Value;
									command.Parameters[2].Value = e.Row["Title"];
									command.Parameters[3].Value = e.Row["DetailPageURL"];
									command.Parameters[4].Value = e.Row["Thumbnail"];
									command.Parameters[5].Value = e.Row["Creater"];
									command.Parameters[6].Value = e.Row["Publisher"];
									command.Parameters[7].Value = e.Row["PublicationDate"];
									command.Parameters[8].Value = e.Row["Price"];
									command.Parameters[9].Value = e.Row["ProductGroup"];
									command.Parameters[10].Value = e.Row["AddDate"];
									command.ExecuteNonQuery();
									// The new RecordID replaces the old one, so later Tag updates
									// target the re-inserted record.
									e.Row["RecordID"] = MySettings.Instance.LastInsertRecordID;
								}
							}
						}
						break;
					}
					catch (Exception ex)
					{
						if (DialogResult.OK == MessageBox.Show("データベースを変更出来ませんでした｡\r\n" + ex.Message + "\r\n再実行しますか?", "エラー", MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
							continue;
						e.ProposedValue = e.Row[e.Column];
						break;
					}
				}
			}
			finally
			{
				_suspendDataBaseWrite--;
			}
		}

		/// <summary>
		/// For rows being added to an Asin or EAN keyed table, looks up the stored item and marks
		/// the row. Any other row action is ignored. Lookup errors are swallowed, so a failed query
		/// leaves the row unmarked.
		/// </summary>
		private void _currentDataTable_RowChanged_Asin(object sender, DataRowChangeEventArgs e)
		{
			try
			{
				if (e.Action == DataRowAction.Add)
				{
					int? recordID = null;
					string tag = GetRow2Tag(e.Row, out recordID);
						
					if (recordID != null)
					{
						try
						{
							_suspendDataBaseWrite++;
							// These assignments run under the raised counter, so the
							// ColumnChanging handler makes no database write for them.
							e.Row["RecordID"] = recordID.Value;
							e.Row["IsDataBase"] = true;
							if (!string.IsNullOrEmpty(tag))
								e.Row["Tag"] = tag;
						}								
						finally
						{
							_suspendDataBaseWrite--;
						}
					}
				}
			}				
			catch
			{
			}
		}

		/// <summary>
		/// The cast to int throws on a DBNull RecordID. The empty catch absorbs that, and the row
		/// then stays unmarked.
		/// </summary>
		private void _currentDataTable_RowChanged_RecordID(object sender, DataRowChangeEventArgs e)
		{
			try
			{
				if (e.Action == DataRowAction.Add)
				{
					bool isDataBase;
					string tag = GetRecordID2Tag((int)e.Row["RecordID"], out isDataBase);
					// A record can exist with a null tag: the row is still marked, and only Tag is
					// left as it was.
					if (isDataBase)
					{
						try
						{
							_suspendDataBaseWrite++;
							e.Row["IsDataBase"] = true;
							if (!string.IsNullOrEmpty(tag))
								e.Row["Tag"] = tag;
						}								
						finally
						{
							_suspendDataBaseWrite--;
						}
					}
				}
			}				
			catch
			{
			}
		}

		/// <summary>
		/// EANで登録されたアイテムのタグを取得します。登録されていなければrecordIDはnullです。
		/// </summary>
		private string GetEAN2Tag(string ean, out int? recordID)
		{
			// Uses the same "EAN:" prefix that the INSERT statements give the ID column.
			return GetID2Tag("EAN:" + ean, out recordID);
		}

		/// <summary>
		/// ASINで登録されたアイテムのタグを取得します。登録されていなければrecordIDはnullです。
		/// </summary>
		private string GetAsin2Tag(string asin, out int? recordID)
		{
			return GetID2Tag("ASIN:" + asin, out recordID);
		}

		/// <summary>
		/// 行のEAN、なければASINで登録されたアイテムのタグを取得します。
		/// </summary>
		private string GetRow2Tag(DataRow row, out int? recordID)
		{
			// EAN is tried first and ASIN only when EAN is empty or not found. Example: EAN
			// present but unstored while ASIN is stored returns the ASIN record's tag and
			// RecordID. With neither value, both results are null.
			recordID = null;
			string tag = null;
			string ean = BaseBookItems.GetDataRowValue(row, BookItemElementName.EAN) as string;
			string asin = BaseBookItems.GetDataRowValue(row, BookItemElementName.Asin) as string;
			if (!string.IsNullOrEmpty(ean))
				tag = GetEAN2Tag(ean, out recordID);
			if (recordID == null && !string.IsNullOrEmpty(asin))
				tag = GetAsin2Tag(asin, out recordID);
			return tag;
		}

		/// <summary>
		/// ID(EAN:またはASIN:で始まる)で登録されたアイテムのタグとRecordIDを取得します。
		/// </summary>
		private string GetID2Tag(string id, out int? recordID)
		{
			// Reads use ReadConnection, while all writes in this form use WriteConnection. Only
			// the first matching record is read.
			recordID = null;
			DbCommand command = MySettings.Instance.ReadConnection.CreateCommand();
			command.CommandText = "SELECT RecordID,Tag FROM [Items] WHERE ID=?";
			command.Parameters.Add(command.CreateParameter());
			command.Parameters[0].DbType = DbType.String;
			command.Parameters[0].Value = id;
			using (DbDataReader reader = command.ExecuteReader())
			{
				if (!reader.Read())
					return null;
				// Convert.ToInt32 accepts whatever numeric type the provider returns for RecordID.
				// Tag becomes null when the column holds DBNull.
				recordID = Convert.ToInt32(reader[0]);
				return reader[1] as string;
			}
		}

		/// <summary>
		/// RecordIDのアイテムのタグを取得します。isDataBaseは登録されているかどうかです。
		/// </summary>
		private string GetRecordID2Tag(int recordID, out bool isDataBase)
		{
			DbCommand command = MySettings.Instance.ReadConnection.CreateCommand();
			command.CommandText = "SELECT Tag FROM [Items] WHERE RecordID=?";
			command.Parameters.Add(command.CreateParameter());
			command.Parameters[0].DbType = DbType.Int32;
			command.Parameters[0].Value = recordID;
			using (DbDataReader reader = command.ExecuteReader())
			{
				// isDataBase only reports that the record exists, so a stored record with a NULL
				// tag returns true with a null tag.
				isDataBase = reader.Read();
				return isDataBase ? reader[0] as string : null;
			}
		}

		/// <summary>
		/// 表示中のテーブルを取得または設定します。テーブルのキーに合ったデータベース書き込みのハンドラを付け替え、フィルタを適用します。
		/// </summary>
		DataTable CurrentDataTable
		{
			get { return _currentDataTable; }
			// Handlers from the previous table are detached before the field changes, so that
			// table no longer writes to the database. Removing a delegate that was never added has
			// no effect, which is why all four are removed unconditionally.
			set
			{
				// Monoではグリッドが始めた行の編集(BookTagingDataGridView)を、前のテーブルを離れる前に確定する
				if (Type.GetType("Mono.Runtime") != null) bindingSource1.EndEdit();
				if (_currentDataTable != null)
				{
					_currentDataTable.ColumnChanging -= _currentDataTable_ColumnChanging_Asin;
					_currentDataTable.RowChanged -= _currentDataTable_RowChanged_Asin;
					_currentDataTable.ColumnChanging -= _currentDataTable_ColumnChanging_RecordID;
					_currentDataTable.RowChanged -= _currentDataTable_RowChanged_RecordID;
				}
				_currentDataTable = value;
				// A table with no primary key gets no handlers, so edits in it are never written
				// to the database.
				if (value != null && value.PrimaryKey.Length > 0)
				{
					string key = value.PrimaryKey[0].ColumnName;
					// A RecordID key gets the RecordID handlers; an Asin or EAN key gets the Asin
					// handlers; any other key gets none.
					if (key == "RecordID")
					{
						value.ColumnChanging += _currentDataTable_ColumnChanging_RecordID;
						value.RowChanged += _currentDataTable_RowChanged_RecordID;
						// 表示時点ですでにある行にも追加時と同じ印とタグを付ける
						foreach (DataRow row in value.Select())
							_currentDataTable_RowChanged_RecordID(value, new DataRowChangeEventArgs(row, DataRowAction.Add));
					}
					else if (key == "Asin" || key == "EAN")
					{
						value.ColumnChanging += _currentDataTable_ColumnChanging_Asin;
						value.RowChanged += _currentDataTable_RowChanged_Asin;
						// Select() returns an array, so the replay loops over a fixed set of rows
						// while the handler changes their columns.
						foreach (DataRow row in value.Select())
							_currentDataTable_RowChanged_Asin(value, new DataRowChangeEventArgs(row, DataRowAction.Add));
					}
				}
				// 前のテーブルの並べ替えとフィルタは新しいテーブルに列がないことがあるので外してから切り替える
				bindingSource1.Sort = null;
				bindingSource1.Filter = null;
				// グリッドを外してから切り替え、新しいテーブルの列に結び付け直す。
				// Monoは前の一覧の位置を新しい一覧に持ち越すので、結び付いたままのグリッドはその位置の行を探して失敗する
				dataGridView1.DataSource = null;
				bindingSource1.DataSource = value;
				dataGridView1.DataSource = bindingSource1;
				// Runs after the new binding is in place, so the filter applies to the new table.
				UpdateFilter();
				// Monoは結び付けで作った行にRowsAddedを起こさず、フィルタが変わらなければResetも来ないので、件数と最初の行の選択をここでも行う
				if (Type.GetType("Mono.Runtime") != null) dataGridView1_RowsAdded(dataGridView1, null);
			}
		}

		/// <summary>
		/// The setter reloads only when the list changes. Assigning null always runs, so it also
		/// clears an already empty view.
		/// </summary>
		private BaseBookItems CurrentListBookItems
		{
			get { return _currentListBookItems; }
			set
			{
				if (_currentListBookItems != value || value == null)
				{
					_currentListBookItems = value;
	
					if (value != null)
					{
						searchPanel1.ItemSearchRequest = value.ItemSearchRequest;
						
						// The table is assigned before the column loop because visibility is
						// decided from this table's columns.
						DataTable dataTable = _currentListBookItems.GetViewTable();
						CurrentDataTable = dataTable;
						
						BookItemElementName storedElements = _currentListBookItems.StorageElementType;
						// A grid column is shown only when its DataPropertyName exists in the new
						// table, so each list shows just the fields it stores.
						foreach (DataGridViewColumn column in dataGridView1.Columns)
						{
							int index = dataTable.Columns.IndexOf(column.DataPropertyName);
							column.Visible = index >= 0;
						}
						
						// StorageElementType is tested as bit flags. For example, the cart button
						// needs either the OfferListingId or the CartItemId bit.
						toolStripButton_OpenPage.Enabled = (storedElements & BookItemElementName.DetailPageURL) != 0;
						toolStripButton_ItemCheck.Enabled = (storedElements & BookItemElementName.Asin) != 0;
						toolStripButton_Cart.Enabled = (storedElements & BookItemElementName.OfferListingId) != 0 || (storedElements & BookItemElementName.CartItemId) != 0;
						toolStripButton_Ignore.Enabled = (storedElements & BookItemElementName.Ignore) != 0;
						toolStripButton_Delete.Enabled = (storedElements & BookItemElementName.Delete) != 0;
						toolStripMenuItem_EditTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_ClearTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_EditTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_AddTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_DeleteTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_Edit.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_DataBaseAdd.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_DataBaseDelete.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_ItemTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_CreaterTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_TypeTag.Enabled = dataTable.Columns.Contains("Tag");
						toolStripMenuItem_SearchItemTag.Enabled = dataTable.Columns.Contains("Tag") && CurrentListBookItems is SearchBookItems;
						// Creating new database entries is enabled only when the selected list is
						// the root folder's DataBaseItems.
						toolStripMenuItem_DataBaseNew.Enabled = value == _rootBookFolder.DataBaseItems;
						toolStripMenuItem_Delete.Enabled = (storedElements & BookItemElementName.Delete) != 0;
						toolStripMenuItem_Ignore.Enabled = (storedElements & BookItemElementName.Ignore) != 0;
						toolStripMenuItem_OpenPage.Enabled = (storedElements & BookItemElementName.DetailPageURL) != 0;
						toolStripMenuItem_SendCart.Enabled = (storedElements & BookItemElementName.OfferListingId) != 0 || (storedElements & BookItemElementName.CartItemId) != 0;
						toolStripMenuItem_SendItemCheck.Enabled = (storedElements & BookItemElementName.Asin) != 0;
					}
					else
					{
						searchPanel1.ItemSearchRequest = ItemSearchRequest.DefaultRequest;
						CurrentDataTable = null;
						
						foreach (DataGridViewColumn column in dataGridView1.Columns)
							column.Visible = false;

						toolStripButton_OpenPage.Enabled = false;
						toolStripButton_ItemCheck.Enabled = false;
						toolStripButton_Cart.Enabled = false;
						toolStripButton_Ignore.Enabled = false;
						toolStripButton_Delete.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// This returns the first entry of SelectDataRows, or null when nothing is selected.
		/// </summary>
		DataRow SelectDataRow
		{
			get
			{
				foreach (DataRow row in SelectDataRows)
					return row;
				
				return null;
			}
		}
		
		public DataRow ItemLookUpRow
		{
			get
			{
				return _itemLookUpRow;
			}
			// The body runs only for a different row. It shows the row's ASIN in the lookup panel,
			// or its EAN when there is no ASIN.
			set
			{
				if (_itemLookUpRow != value)
				{
					_itemLookUpRow = value;

					string asin = BaseBookItems.GetDataRowValue(value, BookItemElementName.Asin) as string;
					string ean = BaseBookItems.GetDataRowValue(value, BookItemElementName.EAN) as string;
					if (!string.IsNullOrEmpty(asin))
						itemLookupPanel1.Asin = asin;
					else
						itemLookupPanel1.EAN = ean;
						
					// The form is used as the request state: pending requests from this form are
					// cancelled first, then the new update is tagged with the same state, so the
					// next change can cancel it.
					object state = this;
					SearchManager.Instance.CancelRequest(state);

					if (value != null && CurrentListBookItems != null)
						CurrentListBookItems.UpdateItem(value, state);
				}
			}
		}

		Font TabControlUnderlineFont
		{
			get
			{
				// Built once from the tab control's font at first access; later changes to that
				// font are not picked up.
				if (_tabControlUnderlineFont == null)
					_tabControlUnderlineFont = new Font(tabControl_MainTab.Font, FontStyle.Underline);

				return _tabControlUnderlineFont;
			}
		}

		Font TreeViewUnderlineFont
		{
			get
			{
				if (_treeViewUnderlineFont == null)
					_treeViewUnderlineFont = new Font(treeView.Font, FontStyle.Underline);

				return _treeViewUnderlineFont;
			}
		}

		Font DataGridViewStrikeoutFont
		{
			get
			{
				if (_dataGridViewStrikeoutFont == null)
					_dataGridViewStrikeoutFont = new Font(dataGridView1.DefaultCellStyle.Font, FontStyle.Strikeout);

				return _dataGridViewStrikeoutFont;
			}
		}
		
		bool FixedThumbnail
		{
			get { return MySettings.Instance.FixedThumbnail; }
			set
			{
				// Each setting setter stores the value in MySettings and then updates the controls
				// that show it.
				MySettings.Instance.FixedThumbnail = value;
				toolStripMenuItem_FixedThumbnail.Checked = value;
				Column1.Frozen = value;
			}
		}
		
		bool EnableIgnore
		{
			get { return MySettings.Instance.EnableIgnore; }
			set
			{
				MySettings.Instance.EnableIgnore = value;
				// The menu check is inverted: it is checked when ignoring is turned off.
				toolStripMenuItem_EnableIgnore.Checked = !value;
				UpdateFilter();
			}
		}
		
		bool EnableTask
		{
			get { return MySettings.Instance.EnableTask; }
			set
			{
				MySettings.Instance.EnableTask = value;
				// The tray icon is shown only while the task setting is on.
				notifyIcon1.Visible = value;
				toolStripMenuItem_EnableTask.Checked = value;
			}
		}

		bool EnableThumbnail
		{
			get { return MySettings.Instance.EnableThumbnail; }
			set
			{
				MySettings.Instance.EnableThumbnail = value;
				Column1.EnableThumbnail = value;
				
				toolStripButton_Thumbnail.Checked = value;
				toolStripButton_Thumbnail.Image = value ? Resources.ImageEnable : Resources.ImageDisble;
			}
		}
		
		bool EnableSchedule
		{
			get { return MySettings.Instance.EnableSchedule; }
			set
			{
				MySettings.Instance.EnableSchedule = value;
				// timer1 runs only while scheduling is enabled.
				timer1.Enabled = value;
				toolStripButton_EnableSchedule.Checked = value;
			}
		}
		
		public FilterType FilterType
		{
			get { return MySettings.Instance.FilterType; }
			set
			{
				MySettings.Instance.FilterType = value;
				
				foreach (ToolStripItem item in toolStripSplitButton1.DropDownItems)
				{
					ToolStripMenuItem menuItem = item as ToolStripMenuItem;
					if (menuItem != null)
						menuItem.Checked = false;
				}
				
				// The enum value is used as an index into the drop-down items, so item order must
				// follow the FilterType order. If the item at that index is not a menu item, all
				// items stay unchecked.
				ToolStripMenuItem selectedItem = toolStripSplitButton1.DropDownItems[(int)value] as ToolStripMenuItem;
				if (selectedItem != null)
					selectedItem.Checked = true;
				
				UpdateFilter();
			}
		}
		
		public string FilterText
		{
			get { return MySettings.Instance.FilterText; }
			set
			{
				MySettings.Instance.FilterText = value;
				toolStripTextBox1.Text = value;
				UpdateFilter();
			}
		}
		
		bool IsInitializing
		{
			get { return _isInitializing; }
			set { _isInitializing = value; }
		}
		
		bool IsInitialized
		{
			get { return _isInitialized; }
			set { _isInitialized = value; }
		}

		#region コンストラクタ
		public MainForm()
		{
			// Windows フォーム デザイナ サポートに必要です。
			IsInitializing = true;
			InitializeComponent();
		}
		#endregion
	}
}
