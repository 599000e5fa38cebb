/*
 * Sets up the data tests. A module initializer registers OracleStandIn under the Oracle client
 * name and sets a default connection string before any test runs, so each ORACLEDataProvider the
 * components build resolves to it. Sql runs the test's own query. Product, Customer, Order and
 * CardEntry insert starting rows through the components' own Insert and Update calls and return
 * the entity, so tests can use its keys.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Components.Basic;
using Components.Business;
using Interface;
using Xunit;

// The data tests share one database, and the program test redirects the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Components.Tests
{
    /// <summary>
    /// Registers the Oracle stand-in as the host does, and builds the rows the tests start from.
    /// </summary>
    static class StandIn
    {
        /// <summary>
        /// Runs once when the assembly loads, before any test. ORACLEDataProvider calls GetFactory
        /// in a field initializer, which needs the name already registered.
        /// </summary>
        [ModuleInitializer]
        internal static void Register()
        {
            DbProviderFactories.RegisterFactory("Oracle.ManagedDataAccess.Client", Stubs.OracleStandIn.Instance);
            // A value already in the environment wins, so a run can point at another database.
            if (Environment.GetEnvironmentVariable("ORACLEDataProvider") == null)
                Environment.SetEnvironmentVariable("ORACLEDataProvider", "Host=localhost;Database=components;Username=components;Password=components");
        }

        /// <summary>
        /// The test's own SQL, for tables no statement writes; values bind to :p0, :p1, ...
        /// </summary>
        internal static DataTable Sql(string sql, params object[] values)
        {
            IDataProvider provider = Stk_M.CreateOracleProvider();
            provider.Sql = sql;
            for (int i = 0; i < values.Length; i++)
                provider.AddParameters(":p" + i, values[i]);
            return provider.ExecuteDataTable();
        }

        internal static Product_M Product(string pNo, decimal price = 1m, string kindNo = "KT")
        {
            Kind_Info kind = new Kind_Info { Kind_No = kindNo, Kind_Name = "Kind " + kindNo };
            Kind_Info.Insert(Kind_Info.CreateOracleProvider(), kind);
            Product_M product = new Product_M { P_No = pNo, P_Name = "Product " + pNo, P_Size = "S", kind_info = kind, Price = price };
            Product_M.Insert(Product_M.CreateOracleProvider(), product);
            return product;
        }

        internal static Cst_Mast Customer(string name)
        {
            Cst_Mast customer = Cst_Mast.NewOrderNo("C");
            customer.Cst_Name = name;
            Cst_Mast.Insert(Cst_Mast.CreateOracleProvider(), customer);
            return customer;
        }

        /// <summary>
        /// A work order; with a confirm mark it is also moved to that state, worked on its date.
        /// </summary>
        internal static Work_M Order(string dlvNo, Cst_Mast customer, decimal amount, DateTime date, string confirmMark = null)
        {
            IDataProvider ora = Work_M.CreateOracleProvider();
            Work_M order = new Work_M { Dlv_No = dlvNo, cst_mast = customer, Contents = "Work " + dlvNo, Work_Addr = "1 Test St", Amount = amount, Date_Time = date };
            Work_M.Insert(ora, order);
            // Without a mark the order stays as Insert stored it. With one, Update writes the
            // mark, and the work date is set to the order's date.
            if (confirmMark != null)
            {
                order.ConFirm_Mark = confirmMark;
                order.Work_Date = date;
                Work_M.Update(ora, order);
            }
            return order;
        }

        internal static Bank_Account_D CardEntry(string cardNo, DateTime payDate, string state, decimal amount, string payNo, string sheetNo = null, string remark = null)
        {
            Bank_Account_D entry = new Bank_Account_D
            {
                bank_card = new Bank_Card { Card_No = cardNo },
                payname = new Payment_Name { Pay_No = payNo },
                Pay_Date = payDate,
                Account_State = state,
                Amount = amount,
                Sheet_No = sheetNo,
                Remark = remark
            };
            // Only this helper checks Insert's result, so a refused card entry fails the test
            // during setup.
            Assert.True(Bank_Account_D.Insert(Bank_Account_D.CreateOracleProvider(), entry));
            return entry;
        }
    }
}
