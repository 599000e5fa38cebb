/*
 * Stock availability queries over view_stkm_avai. Most methods take a kucun argument, and only the
 * exact string "DRAROFEN" switches the query to the copy of the view in the telrora schema. Every
 * row-built instance also loads its Product_M through SelectByPNo. SelectByAllAvailable_qty
 * filters SelectByAllAvailable's list in memory, while the other methods filter in SQL.
 * Availability is expressed as s_qty minus m_qty.
 */
using System.Collections.Generic;
using DataProvider;
using DataProvider.Entity;
using System.Data;

namespace Components.VIEW
{
    public class View_StkM_Avai : DataEntryBase<View_StkM_Avai>
    {
       #region Construct

       public View_StkM_Avai() { }

       public View_StkM_Avai(DataTable table, int rowIndex) : base(table, rowIndex)
       {
                // The row must contain P_No as a string; DBNull makes the cast throw.
                pm = Components.Business.Product_M.SelectByPNo((string)table.Rows[rowIndex]["P_No"]);
       }
       #endregion

       public Components.Business.Product_M pm { get; set; }

        public string P_Name { get; set; }

        public string P_No { get; set; }

        public string Kind_No { get; set; }

        public decimal Price { get; set; }

        public decimal S_Qty { get; set; }

        public decimal Amount { get; set; }

        public decimal M_Qty { get; set; }

        public decimal U_qty { get; set; }


        public static List<View_StkM_Avai> SelectByAllAvailable(string kucun)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
           // Only an exact, case-sensitive "DRAROFEN" reads the view in the telrora schema. Any
           // other kucun, null included, reads the unqualified view.
           if(kucun == "DRAROFEN")
           {
               provider.Sql = "select p_no,p_name,kind_no,price,s_qty,amount,m_qty from telrora.view_stkm_avai order by kind_no,p_name";
           }
           else 
               provider.Sql = "select p_no,p_name,kind_no,price,s_qty,amount,m_qty from view_stkm_avai order by kind_no,p_name";
           
            return CreateInstances(provider.ExecuteDataTable());
        }

        public static  List<View_StkM_Avai> SelectByAllAvailable_qty(string kucun)
        {
            // Inherits SelectByAllAvailable's schema choice and its kind_no, p_name ordering.
            List<View_StkM_Avai> list = SelectByAllAvailable(kucun);
            List<View_StkM_Avai> klist = new List<View_StkM_Avai>();
            
             for (int i=0;i<=list.Count-1;i++)
            {
                // Strictly positive only. For example, S_Qty 10 with M_Qty 4 is kept, but 10 with
                // 10 is dropped.
                if(list[i].S_Qty-list[i].M_Qty > decimal.Zero)
                {
                    klist.Add(list[i]);
                }
            }
             return klist;
        }

        public static View_StkM_Avai SelectByAllAvailable_Pno(string kucun,string p_no)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            // Same exact-match schema switch as SelectByAllAvailable.
            if(kucun == "DRAROFEN")
            {
                provider.Sql = "select p_no,p_name,price,s_qty,amount,m_qty from telrora.view_stkm_avai where p_no = :p_no";            
            }
            else
                provider.Sql = "select p_no,p_name,price,s_qty,amount,m_qty from view_stkm_avai where p_no = :p_no";
            provider.AddParameters(":p_no", p_no);
            // Returns a single object, and kind_no is not in either select list.
            return CreateInstance(provider.ExecuteDataTable());
        }

        public static List<View_StkM_Avai> SelectByKind_No(string kucun,string kind_no)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
           if(kucun=="DRAROFEN")
            {
                provider.Sql = "select p_no,p_name,kind_no,price,s_qty,amount,m_qty from telrora.view_stkm_avai where kind_no = :kind_no order by p_name";
            }
            else
                provider.Sql = "select p_no,p_name,kind_no,price,s_qty,amount,m_qty from view_stkm_avai where kind_no = :kind_no order by p_name";
            
            provider.AddParameters(":kind_no", kind_no);
            return CreateInstances(provider.ExecuteDataTable());
        }

        public static List<View_StkM_Avai> SelectByKind_Useqty(string kind_no)
        {
            Interface.IDataProvider provider = CreateOracleHQ();         
                // Always reads the unqualified view. The first branch keeps rows of the kind with
                // positive availability, and the second adds every view_yn 'Y' row of any kind.
                // UNION removes duplicate rows, and the ORDER BY sorts the combined result. p_name
                // gets "-----[" and the available quantity appended, so s_qty 10 and m_qty 4 give
                // the name followed by "-----[6".
                provider.Sql = "select p_no,p_name||'-----['||(s_qty-m_qty) as p_name,kind_no,price,s_qty,amount,m_qty from view_stkm_avai where kind_no = :kind_no and s_qty - m_qty > 0 union select p_no,p_name||'-----['||(s_qty-m_qty) as p_name,kind_no,price,s_qty,amount,m_qty from view_stkm_avai where view_yn = 'Y' order by p_name ";
                provider.AddParameters(":kind_no", kind_no);
            return CreateInstances(provider.ExecuteDataTable());
        }

        public static List<View_StkM_Avai> SelectByKindNo_Qty(string kucun, string kind_no)
        {
            Interface.IDataProvider provider = CreateOracleHQ();
            if(kucun=="DRAROFEN")
            {
                // Keeps rows of the kind whose u_qty is nonzero in either schema. Only the
                // unqualified branch includes u_qty among its returned columns.
                provider.Sql = "select p_no,p_name,kind_no,price,s_qty,amount,m_qty from telrora.view_stkm_avai where kind_no = :kind_no and u_qty !=0 order by p_name";
            }
            else
            {
                provider.Sql = "select p_no,p_name,kind_no,price,s_qty,amount,m_qty,u_qty from view_stkm_avai where kind_no = :kind_no and u_qty !=0 order by p_name";            
            }
            provider.AddParameters(":kind_no", kind_no);
            return CreateInstances(provider.ExecuteDataTable());
        }
    }
}
