/*
 * Reads Name, Version and Type from each record of a table named in the constructor and appends
 * one Element per record to the public elements list. Because the table name belongs to the
 * instance, one class serves any table with these three columns.
 */
using System.Collections.Generic;

public class AssetTable : BaseTable
{
	public class Element 
	{
		public const string KeyName			= "Name";
		public const string KeyVersion		= "Version";
		public const string KeyType			= "Type";

		public string	name				= null;
		public int		version				= 0;
		public int		type				= 0;
	}

	//=========================================================
	// Private
	//=========================================================
	protected string NameTable			= string.Empty;
	/// <summary>
	/// Store appends without clearing, so a second successful Store adds every record again after
	/// the first set.
	/// </summary>
	public List<Element>	elements	= new List<Element>();


	//=========================================================
	// Public Functions
	//=========================================================
	public AssetTable(string tableName)
	{
		NameTable = tableName;
	}
	//=========================================================
	// Protected Functions
	//=========================================================
	protected override bool Store(DictionaryAccesser accesser)
	{
		// Returns false when the named table or its record node is absent, and elements keeps
		// whatever it already held.
		DataAccesser grazyTable = accesser.GetAccesser(NameTable);
		if(grazyTable != null)
		{
			DataAccesser record = grazyTable.GetAccesser(NameRecord);
			if(record != null)
			{
				//---------------------------------------
				// レコード数取得
				int createNum = record.GetChildCount();
				//---------------------------------------
				for(int i = 0;i < createNum;i++)
				{
					Element element = new Element();
					// Missing columns give string.Empty and 0, so name is null only in an Element
					// built outside Store.
					element.name    = record.GetString(i, Element.KeyName, string.Empty);
					element.version = record.GetInt(i, Element.KeyVersion, 0);
					element.type    = record.GetInt(i, Element.KeyType, 0);
					elements.Add(element);
				}
				//---------------------------------------
				return true;
			}
		}

		return false;
	}
}
