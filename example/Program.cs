using System;
using System.Data.Common;
using Components;
using Components.Basic;
using Components.Business;
using Interface;

namespace Example
{
    /// <summary>
    /// Uses the library as a caller does: a customer, two products and a work order with two lines,
    /// then what the selects give back. Runs on the Oracle stand-in (stubs/oracle).
    /// </summary>
    class Program
    {
        static void Main()
        {
            // In production the host registers Oracle's client and sets the connection string.
            DbProviderFactories.RegisterFactory("Oracle.ManagedDataAccess.Client", Stubs.OracleStandIn.Instance);
            if (Environment.GetEnvironmentVariable("ORACLEDataProvider") == null)
                Environment.SetEnvironmentVariable("ORACLEDataProvider", "Host=localhost;Database=components;Username=components;Password=components");

            Cst_Mast customer = Cst_Mast.NewOrderNo("C");
            customer.Cst_Name = "Ann Lee";
            customer.Cst_Addr = "12 Main St";
            customer.Tel_No = Evvetia_Fun.TelNo_Transfer_Format("604-555-0101");
            Cst_Mast.Insert(Cst_Mast.CreateOracleProvider(), customer);

            // A product that is already there is refused as a duplicate and kept as it is.
            Kind_Info kind = new Kind_Info { Kind_No = "K1", Kind_Name = "Parts" };
            Kind_Info.Insert(Kind_Info.CreateOracleProvider(), kind);
            Product_M bolt = new Product_M { P_No = "B-100", P_Name = "Bolt", P_Size = "M8", kind_info = kind, Price = 2.5m };
            Product_M nut = new Product_M { P_No = "N-100", P_Name = "Nut", P_Size = "M8", kind_info = kind, Price = 0.4m };
            Product_M.Insert(Product_M.CreateOracleProvider(), bolt);
            Product_M.Insert(Product_M.CreateOracleProvider(), nut);

            Work_M order = new Work_M
            {
                Dlv_No = Cst_Mast.NewOrderNo("W").Cst_No,
                cst_mast = customer,
                Contents = "Fit shelves",
                Work_Addr = customer.Cst_Addr,
                Date_Time = DateTime.Now,
                Service_Fee = 20m,
                Amount = 49m
            };
            IDataProvider provider = Evvetia_Fun.OpenOracleProvider();
            Work_M.Insert(provider, order);
            Work_D.Insert(provider, new Work_D { work_m = order, pm = bolt, Qty = 10, price = 2.5m, P_Amount = 25m });
            Work_D.Insert(provider, new Work_D { work_m = order, pm = nut, Qty = 10, price = 0.4m, P_Amount = 4m });

            Work_M saved = Work_M.SelectByDlvNo(order.Dlv_No);
            Console.WriteLine("Order {0} for {1} {2}, {3}: {4}", saved.Dlv_No, saved.cst_mast.Cst_No, saved.cst_mast.Cst_Name,
                saved.cst_mast.Tel_No, saved.Contents);
            foreach (Work_D line in Work_D.SelectbyWorkno(saved.Dlv_No))
                Console.WriteLine("  {0} {1} x {2} = {3}", line.pm.P_No, line.pm.P_Name, line.Qty, line.P_Amount);
            Console.WriteLine("Amount {0}, confirm mark {1}; all orders of the customer: {2}", saved.Amount, saved.ConFirm_Mark,
                Work_M.SelectByTotal(customer.Cst_No).Amount_Total);
        }
    }
}
