/*
 * Covers catalogue and site-setting records through their Castle ActiveRecord classes against a
 * live database. Products, shops, customers, bills, account records, stay goods, order forms,
 * express info and notice cells are created, looked up by their keys and deleted. A reflection
 * loop repeats the create, Del and find-by-ID cycle for many record types at once. The SiteInfo
 * tests rewrite the IP white list and check isPassIp on LAN, loopback, listed and unlisted
 * addresses. A last test checks the ProductCategory text map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.ActiveRecord;
using NHibernate.Criterion;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class CatalogueTests
    {
        [Fact]
        public void CatalogueRecordsAreFoundAndDeleted()
        {
            CeErpProduct product = new CeErpProduct { PName = "c19", uuid = "uuid19", PTypeId = "19", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            product.Create();
            Assert.Equal("c19", CeErpProduct.GetById(product.ID).PName);
            // GetByName matches the uuid column, not PName.
            Assert.Equal(product.ID, CeErpProduct.GetByName("uuid19").ID);
            // Get returns a DataTable, which is filtered here with DataTable.Select on PTypeId.
            Assert.Contains(CeErpProduct.Get().Select("PTypeId='19'"), r => (int)r["ID"] == product.ID);
            CeErpProduct.Del(product.ID);
            Assert.Null(CeErpProduct.GetById(product.ID));

            CeErpShop shop = new CeErpShop { ShopName = "shop19", AppSecret = "code19" };
            shop.Create();
            Assert.Equal(shop.ID, CeErpShop.GetShopIdByName("shop19").ID);
            // GetShopIdByCode matches the AppSecret value.
            Assert.Equal(shop.ID, CeErpShop.GetShopIdByCode("code19").ID);
            CeErpShop.Del(shop.ID);
            Assert.Null(CeErpShop.GetShopById(shop.ID));

            CeErpCustomer customer = new CeErpCustomer { buyer_nick = "nick19", buyer_id = "b19", seller_nick = "shop19" };
            customer.Create();
            Assert.Equal(customer.ID, CeErpCustomer.GetByNick("nick19").ID);
            Assert.Equal(customer.ID, CeErpCustomer.GetByNickAndShop("nick19", "shop19").ID);
            Assert.Null(CeErpCustomer.GetByNickAndShop("nick19", "other"));
            // GetByIdAndShop matches buyer_id together with seller_nick.
            Assert.Equal(customer.ID, CeErpCustomer.GetByIdAndShop("b19", "shop19").ID);
            CeErpCustomer.Del(customer.ID);
            Assert.Null(CeErpCustomer.GetByNick("nick19"));
            new CeErpSampleCustomer { buyer_nick = "sample19" }.Create();
            Assert.NotNull(CeErpSampleCustomer.GetByNick("sample19"));

            new CeErpBill { tid = "b19" }.Create();
            CeErpBill bill = new CeErpBill { tid = "b19x" };
            bill.Create();
            Assert.NotNull(CeErpBill.GetByTid("b19"));
            // DelByTid and Del by ID are each checked, since neither trade ID may still be found
            // afterwards.
            CeErpBill.DelByTid("b19");
            CeErpBill.Del(bill.ID);
            Assert.Null(CeErpBill.GetByTid("b19") ?? CeErpBill.GetByTid("b19x"));

            CeErpZhangDan account = new CeErpZhangDan { tid = "z19" };
            account.Create();
            Assert.Equal(account.ID, CeErpZhangDan.GetBytid("z19").ID);
            // The cloned record keeps the ID of the loaded one.
            Assert.Equal(account.ID, ((CeErpZhangDan)CeErpZhangDan.GetById(account.ID).Clone()).ID);
            CeErpZhangDan.Del(account.ID);
            Assert.Null(CeErpZhangDan.GetById(account.ID));

            CeErpStayGoods stay = new CeErpStayGoods { t_id = "s19" };
            stay.Create();
            Assert.Equal(stay.stay_id, CeErpStayGoods.GetByTid("s19").stay_id);
            // CeErpStayGoods is keyed by stay_id, which Create fills in.
            CeErpStayGoods.Del(stay.stay_id);
            Assert.Null(CeErpStayGoods.GetStayId(stay.stay_id));

            new CeErpOrderFormData { tid = "f19" }.Create();
            CeErpOrderFormData form = new CeErpOrderFormData { tid = "f19x" };
            form.Create();
            Assert.NotNull(CeErpOrderFormData.GetByTid("f19"));
            CeErpOrderFormData.DelByTid("f19");
            CeErpOrderFormData.Del(form.ID.ToString());
            Assert.Null(CeErpOrderFormData.GetByTid("f19") ?? CeErpOrderFormData.GetByTid("f19x"));

            CeErpExpressInfo express = new CeErpExpressInfo { tid = "e19" };
            express.Create();
            Assert.Equal(express.ID, CeErpExpressInfo.GetByCtid("e19").ID);
            CeErpExpressInfo.Del(express.ID);
            Assert.Null(CeErpExpressInfo.GetByCtid("e19"));

            new CeErpNoticeCell { nid = 19 }.Create();
            CeErpNoticeCell.DelByNid(19);
            Assert.Null(CeErpNoticeCell.FindFirst(Restrictions.Eq("nid", 19)));
        }

        [Fact]
        public void RecordsAreDeletedById()
        {
            Type[] types = { typeof(CeErpSupplier), typeof(CeErpSupplierProduct), typeof(SupplierLog), typeof(CeErpProductHour), typeof(CeErpInvoicingInfo),
                typeof(CeErpMailInfo), typeof(CeErpMethod), typeof(CeErpNotice), typeof(CeErpNoticeCell), typeof(CeErpPlaceRegister),
                typeof(CeErpProfession), typeof(CeErpProcessList), typeof(CeErpTmcLog), typeof(SZcItem) };
            // For each type a default instance is created, deleted through its static Del(object),
            // and looked up by ID through ActiveRecordBase<T>.FindFirst, which must return null.
            // The type name is the assertion message, so a failure names the type.
            foreach (Type type in types)
            {
                ActiveRecordBase record = (ActiveRecordBase)Activator.CreateInstance(type);
                record.Create();
                // GetProperty returns null when there is no int-typed ID property, and the code
                // then reads a property named id instead.
                object id = type.GetProperty("ID", typeof(int))?.GetValue(record) ?? type.GetProperty("id").GetValue(record);
                type.GetMethod("Del", new[] { typeof(object) }).Invoke(null, new[] { id });
                object found = typeof(ActiveRecordBase<>).MakeGenericType(type).GetMethod("FindFirst").Invoke(null, new object[] { new ICriterion[] { Restrictions.IdEq(id) } });
                Assert.True(found == null, type.Name);
            }
        }

        [Fact]
        public void SiteSettingsAreRewrittenReadAndDeleted()
        {
            // Site 1's title is set by SQL, so the assertion shows that Update left the title
            // alone while writing the remark and the newline-separated white list.
            SQLData.DbHelper.DbConn.ExecuteNonQuery("update SiteInfo set site_title='j20 title' where id='1'");
            new SiteInfo().Update(true, "8.8.*.*\n9.20.*.*", "j20");
            Assert.Equal(("j20", "j20 title"), (new SiteInfo().GetSiteInfoById("1").remark, new SiteInfo().GetSiteInfoById("1").site_title));
            Assert.Contains(new SiteInfo().GetSiteInfos(), s => s.id == "1");
            // GetSiteInfoByIp finds site 1 by one entry of its white list.
            Assert.Equal("1", SiteInfo.GetSiteInfoByIp("9.20.*.*").id);
            Assert.True(SiteInfo.isPassIp("8.8.4.4"));
            new SiteInfo { id = "j20" }.Create();
            SiteInfo.DelById("j20");
            Assert.Null(new SiteInfo().GetSiteInfoById("j20"));
        }

        [Fact]
        public void IpWhitelistPassesLanAndExactEntriesOnly()
        {
            // Here the entries are separated by a comma and a space.
            new SiteInfo { id = "r20", ip_white_list = "110.20.*.*, 7.7.*.*" }.Create();
            Assert.True(SiteInfo.isPassIp("192.168.3.4"));
            Assert.True(SiteInfo.isPassIp("127.0.0.1"));
            Assert.True(SiteInfo.isPassIp("7.7.1.1"));
            Assert.True(SiteInfo.isPassIp("110.20.3.4"));
            Assert.False(SiteInfo.isPassIp("10.20.3.4"));
            // An empty address and the IPv6 loopback are both refused.
            Assert.False(SiteInfo.isPassIp(""));
            Assert.False(SiteInfo.isPassIp("::1"));
        }

        [Fact]
        public void ProductCategoryNamesItsValues()
        {
            Assert.Equal("现货类", BizCom.Enum.ProductCategory.getText(BizCom.Enum.ProductCategory.xianHuo));
            Assert.Equal("电子文件", BizCom.Enum.ProductCategory.getText(BizCom.Enum.ProductCategory.dianZiWenJian));
            // A value with no text makes getText throw KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => BizCom.Enum.ProductCategory.getText(9));
        }
    }
}
