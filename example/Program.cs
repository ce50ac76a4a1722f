// The host application's part, as the ERP does it at start-up, then a few jobs end to end.
// Usage: dotnet run --project example -- [connection string]
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BizCom;
using Castle.ActiveRecord;
using SQLData;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Used only when Main gets no command-line argument; whichever string wins then feeds both
        /// ActiveRecord and DbHelper.
        /// </summary>
        public const string DefaultConnectionString = "Server=127.0.0.1,14330;Database=BizCom;User Id=sa;Password=sa;Encrypt=False";

        /// <summary>Starts log4net, ActiveRecord over the BizCom assembly and DbHelper on one connection string.</summary>
        public static void Start(string connectionString)
        {
            // Basic console logging on the entry assembly's repository; the next line lowers
            // NHibernate's logger to Warn so its debug and info output stays off the console.
            log4net.Config.BasicConfigurator.Configure(log4net.LogManager.GetRepository(Assembly.GetEntryAssembly()));
            ((log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(Assembly.GetEntryAssembly(), "NHibernate").Logger).Level = log4net.Core.Level.Warn;
            // Maps the [ActiveRecord] types found in CeErpShop's assembly; every Create and lookup
            // in Main depends on this having run first.
            ActiveRecordStarter.Initialize(typeof(CeErpShop).Assembly, new Dictionary<string, string>
            {
                { "dialect", "NHibernate.Dialect.MsSql2008Dialect" },
                { "connection.driver_class", "NHibernate.Driver.SqlClientDriver" },
                { "connection.connection_string", connectionString },
                { "hbm2ddl.keywords", "none" },
            });
            // DbHelper reads this static on every call, so raw SQL and ActiveRecord reach the same
            // database only because both get this one string.
            DbHelper.ConnectionString = connectionString;
        }

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : DefaultConnectionString);

            // The tick count makes AppSecret differ from run to run; the lookup on the next line
            // passes that same value to GetShopIdByCode.
            CeErpShop shop = new CeErpShop { ShopName = "Example shop", AppSecret = "EX-" + DateTime.Now.Ticks, AddTime = DateTime.Now };
            shop.Create();
            Console.WriteLine("shop created: ID " + shop.ID + ", found by code: " + CeErpShop.GetShopIdByCode(shop.AppSecret).ShopName);

            string tid = ComBase<CeErpTrade>.GetGenCode("T", "T", 6);
            CeErpTrade trade = new CeErpTrade { tid = tid, buyer_nick = "buyer-" + tid, payment = 99.5, created = DateTime.Now };
            trade.Create();
            // The cell carries the trade's tid and the new shop's ID; GetByTid then finds it by
            // that tid, and its Trade gives back the buyer set above.
            CeErpTradeCell cell = new CeErpTradeCell { ctid = "C1_" + tid, tid = tid, ShopId = shop.ID, payment = 99.5 };
            cell.Create();
            CeErpTradeCell found = CeErpTradeCell.GetByTid(tid);
            Console.WriteLine("order " + tid + " (code from GetGenCode): sub-order " + found.ctid + ", trade buyer " + found.Trade.buyer_nick + ", payment " + found.payment);

            CeErpModular module = new CeErpModular { Name = "Orders", Tag = "order", Path = "|" };
            module.Create();
            CeErpModular.BuilderOperate(module.ID.ToString());
            CeErpPermission.SaveOrgPermission("7", module.ID.ToString());
            // Reading Rows[0] below needs this call to return at least one row for the department
            // granted just above.
            DataTable granted = CeErpPermission.GetPermission("0", "7");
            Console.WriteLine("department 7 granted modules: " + granted.Rows.Count + " (module " + granted.Rows[0]["ID"] + "), module children: "
                + CeErpModular.GetModular().Select("ParentID=" + module.ID).Length);
        }
    }
}
