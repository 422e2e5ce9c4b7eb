/*
 * Holds gacha price entries read from a table named GachaPrice, keyed by Kind. Store fills a
 * dictionary from the table's record rows. GetCountAndPoint then returns either the normal or the
 * sale count and point for one kind. Until Store has added an entry for a kind, the lookup for
 * that kind returns zeros.
 */
using System.Collections.Generic;

public class GatshaPriceTable : BaseTable {
   public const string NameTable = "GachaPrice";
   public const string KeyKind = "kind";
   public const string KeyCount = "Count";
   public const string KeyPoint = "Point";
   public const string KeySaleCount = "SaleCount";
   public const string KeySalePoint = "SalePoint";
   /// <summary>
   /// Only Store fills this, with one entry per Kind. A second row with the same kind makes
   /// Dictionary.Add throw ArgumentException.
   /// </summary>
   protected Dictionary<GatshaPriceTable.Kind, GatshaPriceTable.Element> elementList = new Dictionary<GatshaPriceTable.Kind, GatshaPriceTable.Element>();

   public GatshaPriceTable() {
   }

   protected override bool Store(DictionaryAccesser accesser) {
      DataAccesser accesser1 = accesser.GetAccesser("GachaPrice");
      if(accesser1 != null) {
         DataAccesser accesser2 = accesser1.GetAccesser(BaseTable.NameRecord);
         if(accesser2 != null) {
            int childCount = accesser2.GetChildCount();
            // -1 is the fallback for any missing column. A missing count or point is stored as -1,
            // and a row with no kind is skipped below.
            int def = -1;

            for(int i = 0; i < childCount; ++i) {
               GatshaPriceTable.Kind key = (GatshaPriceTable.Kind)accesser2.GetInt(i, "kind", def);
               GatshaPriceTable.Element element = new GatshaPriceTable.Element();
               if(element != null) {
                  element.count = accesser2.GetInt(i, "Count", def);
                  element.point = accesser2.GetInt(i, "Point", def);
                  element.saleCount = accesser2.GetInt(i, "SaleCount", def);
                  element.salePoint = accesser2.GetInt(i, "SalePoint", def);
               }

               // Rows whose kind reads as -1 are dropped. Other values are cast to Kind without a
               // range check, so a kind of 5 is stored under (Kind)5.
               if(key != (GatshaPriceTable.Kind)def) {
                  this.elementList.Add(key, element);
               }
            }

            // Returns true even when there are zero rows. It returns false only when the
            // GachaPrice node or its record node is absent.
            return true;
         }
      }

      return false;
   }

   /// <summary>
   /// Both outputs stay 0 when the kind has no entry. Otherwise isSale chooses the sale pair over
   /// the normal pair.
   /// </summary>
   public void GetCountAndPoint(GatshaPriceTable.Kind kind, out int count, out int point, bool isSale)
   {
      count = 0;
      point = 0;
      if(this.elementList.ContainsKey(kind)) {
         GatshaPriceTable.Element element = this.elementList[kind];
         if(element != null) {
            if(isSale) {
               count = element.saleCount;
               point = element.salePoint;
            } else {
               count = element.count;
               point = element.point;
            }
         }
      }
   }

   /// <summary>
   /// Builds one line per entry, for example (id, message) = (Rare,[c10,p300,sc10,sp250]).
   /// </summary>
   public override string ToString() {
      string text = "[GachaPrice]\n";

      foreach (KeyValuePair<GatshaPriceTable.Kind, GatshaPriceTable.Element> pair in this.elementList)
      {
         string text2 = text;
         text = string.Concat(new object[]
         {
            text2,
            "(id, message) = (",
            pair.Key,
            ",",
            pair.Value.ToString(),
            ")\n"
         });
      }

      return text;
   }


   #region element
   protected class Element
    {
        public int count;

        public int point;

        public int saleCount;

        public int salePoint;

        public Element()
        {
        }
        public override string ToString()
        {
            return string.Format("[c{0},p{1},sc{2},sp{3}]", new object[]
            {
                this.count,
                this.point,
                this.saleCount,
                this.salePoint
            });
        }
    }
   #endregion

   #region kind
   /// <summary>
   /// Friend is 0 and Rare is 1, matching the integers read from the kind column.
   /// </summary>
   public enum Kind
    {
        Friend,
        Rare
    }
   #endregion
}
