/*
 * Connects a book-item table to the database Items table. Search fills the DataTable from a
 * SELECT, adding the WHERE clause from SelectWhereCommand when one is given. A ColumnChanging
 * handler queues rows whose UpdateDate changes into one shared DataBaseWriteRequest. Write then
 * sends one parameterized UPDATE per queued row. The SuspendDataBaseWrite counter is raised while
 * Search copies rows in, so loaded rows are not queued back to the database. The small event-args
 * classes carry a key plus either a return value or an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace HondanaSan
{
	public class RequestQueueEventArgs : EventArgs
	{
		public object Key;
		public RequestQueueEventArgs(object key)
		{
			this.Key = key;
		}

	}
	public class RequestQueueEndEventArgs : RequestQueueEventArgs
	{
		public object Return;
		public RequestQueueEndEventArgs(object returnValue,object key)
			:base(key)
		{
			this.Return = returnValue;
			this.Key = key;
		}
	}
	public class RequestQueueExceptionEventArgs : RequestQueueEventArgs
	{
		public Exception Exception;
		public RequestQueueExceptionEventArgs(Exception error,object key)
			:base(key)
		{
			this.Exception = error;
		}
	}
	[BookItemsIcon(imageKey="DataBase")]
	public class DataBaseBookItems : HeaderBookItems
	{
		/// <summary>
		/// Holds pending row writes. Adding a row that is already queued replaces its date, so only
		/// the latest UpdateDate for each row is written.
		/// </summary>
		public class DataBaseWriteRequest : BaseBookItems.IFileWriteRequest
		{
			public void	Add(DataRow row,DateTime date)
			{
				if (!this._values.ContainsKey(row))
				{
					this._values.Add(row, date);
				}
				else
				{
					this._values[row] = date;
				}
			}
			public void	Write()
			{
				DbConnection con=MySettings.Instance.WriteConnection;
				DbCommand command = con.CreateCommand();
				// The ? placeholders are positional, so the twelve parameters below must stay in
				// this order. The WHERE clause only overwrites a record whose stored UpdateDate is
				// older or null, so an older queued date never replaces a newer one.
				command.CommandText=@"UPDATE [Items] SET UpdateDate = ?,Title = ?,DetailPageURL=?,Thumbnail=?,Creater=?,Publisher=?,PublicationDate=?,Price=?,Type=?,AddDate=? WHERE (RecordID=? ) AND (UpdateDate<? OR UpdateDate is null)";
				for (int i = 0; i != 12; i++)
				{
					command.Parameters.Add(command.CreateParameter());
				}
				command.Parameters[0].DbType=DbType.DateTime;
				command.Parameters[1].DbType=DbType.String;
				command.Parameters[2].DbType=DbType.String;
				command.Parameters[3].DbType=DbType.String;
				command.Parameters[4].DbType=DbType.String;
				command.Parameters[5].DbType=DbType.String;
				command.Parameters[6].DbType=DbType.String;
				command.Parameters[7].DbType=DbType.Int32;
				command.Parameters[8].DbType=DbType.String;
				command.Parameters[9].DbType=DbType.Date;
				command.Parameters[10].DbType=DbType.Int32;
				command.Parameters[11].DbType=DbType.DateTime;
				// Entries are copied to a list first because the loop removes each written row
				// from _values, and removing from a Dictionary while enumerating it throws.
				List<KeyValuePair<DataRow,DateTime> > rows=new List<KeyValuePair<DataRow,DateTime> > ();
				foreach (KeyValuePair<DataRow,DateTime> item in this._values)
				{
					rows.Add(item);
				}
				foreach (KeyValuePair<DataRow,DateTime> item in rows)
				{
					DateTime dt = item.Value;
					// Fractions of a second are dropped so the value written and the value compared
					// match at whole-second precision, e.g. 12:00:05.730 becomes 12:00:05.000.
					dt=dt.AddTicks(-(dt.Ticks%TimeSpan.TicksPerSecond));
					command.Parameters[0].Value=dt;
					command.Parameters[1].Value=GetDataRowValue(item.Key,BookItemElementName.Title,DBNull.Value);
					command.Parameters[2].Value=GetDataRowValue(item.Key,BookItemElementName.DetailPageURL,DBNull.Value);
					command.Parameters[3].Value=GetDataRowValue(item.Key,BookItemElementName.Thumbnail,DBNull.Value);
					command.Parameters[4].Value=GetDataRowValue(item.Key,BookItemElementName.Creater,DBNull.Value);
					command.Parameters[5].Value=GetDataRowValue(item.Key,BookItemElementName.Publisher,DBNull.Value);
					command.Parameters[6].Value=GetDataRowValue(item.Key,BookItemElementName.PublicationDate,DBNull.Value);
					command.Parameters[7].Value=GetDataRowValue(item.Key,BookItemElementName.Price,DBNull.Value);
					// ProductGroup is written to the Type column, matching the "Type as
					// ProductGroup" alias in Search.
					command.Parameters[8].Value=GetDataRowValue(item.Key,BookItemElementName.ProductGroup,DBNull.Value);
					command.Parameters[9].Value=GetDataRowValue(item.Key,BookItemElementName.AddDate,DBNull.Value);
					command.Parameters[10].Value=GetDataRowValue(item.Key,BookItemElementName.RecordID,DBNull.Value);
					command.Parameters[11].Value=dt;
					// If this throws, rows already written have been removed, while this row and
					// all later ones stay queued for the next Write.
					command.ExecuteNonQuery();
					this._values.Remove(item.Key);
				}
				
			}
			private Dictionary<DataRow,DateTime> _values=new Dictionary<DataRow,DateTime> ();
		}
		/// <summary>
		/// Creates the request the first time and stores it under "mdb" in FileWriteQueue, so every
		/// later access reuses the same queue.
		/// </summary>
		protected DataBaseWriteRequest	DataBaseRequest
		{
			get
			{
				IFileWriteRequest request=null;
				FileWriteQueue.TryGetValue("mdb", out request);
				if (request == null)
				{
					request = new DataBaseWriteRequest();
					FileWriteQueue.Add("mdb", request);
				}
				return (DataBaseWriteRequest)request;
			}
		}
		/// <summary>
		/// A counter, not a flag, so suspensions can nest. Changes are queued only while it is
		/// zero.
		/// </summary>
		private int	_suspendDataBaseWrite;
		protected int	SuspendDataBaseWrite
		{
			get
			{
				return this._suspendDataBaseWrite;
			}
			set
			{
				this._suspendDataBaseWrite=value;
			}
		}
		public DataBaseBookItems(string name,BaseBookFolder parent)
			:base(name,parent)
		{
		}
		/// <summary>
		/// Returning an empty string makes Search select every record. A non-empty value is
		/// appended verbatim after WHERE.
		/// </summary>
		public virtual string	SelectWhereCommand
		{
			get
			{
				return "";
			}
		}
		protected override void	OnAttachTable(DataTable table)
		{
			base.OnAttachTable (table);
			// Only UpdateDate changes queue a write. Enum.Parse throws for column names outside
			// BookItemElementName, and the empty catch swallows that, a DBNull cast failure, or
			// any queuing error.
			table.ColumnChanging+=delegate(object sender,DataColumnChangeEventArgs e)
			{
				try
				{
					if (this.SuspendDataBaseWrite == 0)
					{
						object value=e.ProposedValue;
						BookItemElementName name = (BookItemElementName)Enum.Parse(typeof(BookItemElementName),e.Column.ColumnName );
						switch (name)
						{
							case (BookItemElementName.UpdateDate):
								this.DataBaseRequest.Add(e.Row,(DateTime)value);
								this.DequeueFileWriteQueue();
								break;
						}
					}
				}
				catch
				{}
			};
		}
		protected override void	OnViewTable(DataTable table)
		{
			base.OnViewTable (table);
			// Existing rows are cleared so the table holds exactly what Search returns.
			table.Rows.Clear();
			this.Search(table);
		}
		[BookItemsMethodInfo("再検索")]
		public override void	Update()
		{
			DataTable table=this.AttachTable();
			table.Rows.Clear();
			this.Search(table);
		}
		public override BookItemElementName	StorageElementType
		{
			get
			{
				return BookItemElementName.DataBase | base.StorageElementType;
			}
		}
		public override BookItemElementName	KeyElementType
		{
			get
			{
				return BookItemElementName.RecordID;
			}
		}
		public override BookItemElementName	AutoUpdateElementType
		{
			get
			{
				return MySettings.Instance.OptionalItemElement;
			}
		}
		private void	Search(DataTable table)
		{
			try
			{
				DbConnection con = MySettings.Instance.ReadConnection;
				// The IIf expressions split ID by prefix. For example, "ASIN:B00X" yields ASIN
				// "B00X" (Mid from 1-based position 6) and a null EAN. "EAN:…" fills EAN from
				// position 5 instead.
				StringBuilder sql = new StringBuilder ("SELECT ID,RecordID ,IIf(ID like 'ASIN:%', Mid(ID,6), null) as ASIN,IIf(ID like 'EAN:%', Mid(ID,5), null) as EAN, Title , Thumbnail , DetailPageURL , Price  , Creater , Publisher , PublicationDate ,Type as ProductGroup, UpdateDate,AddDate FROM [Items]");
				string where = this.SelectWhereCommand;
				if (!string.IsNullOrEmpty(where))
				{
					sql.Append(" WHERE " + where);
				}
				sql.Append(";");
				DbDataAdapter apt = MySettings.Instance.DbProviderFactory.CreateDataAdapter();
				apt.SelectCommand = con.CreateCommand();
				apt.SelectCommand.CommandText = sql.ToString();
				DataTable records = BaseBookItems.CreateDataTable(this.StorageElementType, this.KeyElementType);
				apt.Fill(records);
				// Both write paths are suspended while loaded rows are added. The finally block
				// restores the counters even if copying fails.
				++this.SuspendDataBaseWrite;
				++this.SuspendFileWrite;
				try
				{
					DataRow row;
					foreach (DataRow item in records.Rows)
					{
						row = CopyDataRow(item,table);
						table.Rows.Add(row);
					}
				}
				finally
				{
					--this.SuspendFileWrite;
					--this.SuspendDataBaseWrite;
				}
			}
			catch
			{
			}
		}
	}
}
