/*
 * Runs every ActiveRecord-mapped class of the business assembly through create, update and
 * read-back against the shared database. The entity types are found at run time, so the generic
 * static finders and savers are reached by reflection through Call. A second test checks that
 * navigation properties load the row their foreign key points to, and come back null when that key
 * matches no row. The Database collection keeps these tests from running in parallel with the
 * other database test classes.
 */
using System;
using System.Linq;
using System.Reflection;
using Castle.ActiveRecord;
using NHibernate.Criterion;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class EntityTests
    {
        /// <summary>
        /// Closes ActiveRecordBase&lt;&gt; over the entity type and invokes the named static method
        /// with args as given. An array argument must be wrapped in an outer object[] (see
        /// FindFirst and FindAll below). Otherwise params would take an ICriterion[] itself as the
        /// argument list, because arrays are covariant.
        /// </summary>
        static object Call(Type entity, string method, params object[] args)
        {
            return typeof(ActiveRecordBase<>).MakeGenericType(entity).GetMethod(method).Invoke(null, args);
        }

        [Fact]
        public void EveryEntityRoundTripsThroughItsTable()
        {
            // Inherit is false, so only types that declare the attribute themselves are counted.
            Type[] entities = typeof(ComBase<>).Assembly.GetTypes().Where(t => t.GetCustomAttribute<ActiveRecordAttribute>(false) != null).ToArray();
            // Pins the number of mapped classes, so adding or removing a mapping fails here until
            // the count is changed.
            Assert.Equal(67, entities.Length);
            foreach (Type type in entities)
            {
                ActiveRecordBase entity = (ActiveRecordBase)Activator.CreateInstance(type);
                // First throws if a mapped class has no PrimaryKey property.
                PropertyInfo key = type.GetProperties().First(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);
                // A string key must be set before Create and is made unique per class by its name,
                // for example "key-CeErpTrade". Other key types are left at their default.
                if (key.PropertyType == typeof(string))
                    key.SetValue(entity, "key-" + type.Name);
                // Fills every DateTime property so none is saved as DateTime.MinValue.
                foreach (PropertyInfo date in type.GetProperties().Where(p => p.PropertyType == typeof(DateTime)))
                    date.SetValue(entity, DateTime.Now);
                // Picks the property to change. It must be a string or int, mapped with Update
                // enabled, and its name must appear once, which drops properties redeclared with
                // new in a subclass. Ordering by the bool puts strings (false) first, and First
                // throws if nothing qualifies.
                PropertyInfo field = type.GetProperties().Where(p => (p.PropertyType == typeof(string) || p.PropertyType == typeof(int))
                    && type.GetProperties().Count(q => q.Name == p.Name) == 1
                    && p.GetCustomAttribute<PropertyAttribute>() is PropertyAttribute a && a.Update).OrderBy(p => p.PropertyType == typeof(int)).First();
                // Gives 1 or "value 1" for n = 1, depending on the chosen property's type.
                Func<int, object> value = n => field.PropertyType == typeof(int) ? (object)n : "value " + n;

                entity.Create();
                field.SetValue(entity, value(1));
                entity.Update();
                // Reads the row back by its id so the update, not the in-memory object, is
                // checked.
                object found = Call(type, "FindFirst", new object[] { new ICriterion[] { Restrictions.IdEq(key.GetValue(entity)) } });
                Assert.True(found != null, type.Name);
                Assert.Equal(value(1), field.GetValue(found));

                field.SetValue(entity, value(2));
                Call(type, "Save", entity);
                // An empty criteria array makes FindAll return every row, so the Save is checked
                // by searching them all for value 2.
                Assert.Contains(((Array)Call(type, "FindAll", new object[] { new ICriterion[0] })).Cast<object>(), e => value(2).Equals(field.GetValue(e)));
            }
            // The tree classes' static finders bind to the unmapped DicSysBase, so a page's call is refused.
            Assert.Throws<InvalidOperationException>(() => CeErpOpt.FindFirst(Restrictions.Eq("Name", "x")));
        }

        [Fact]
        public void BelongsToLoadsItsTargetAndAMissingTargetAsNull()
        {
            // The second cell's tid matches no trade, so its Trade is expected to be null rather
            // than throwing.
            new CeErpTrade { tid = "bt-1", buyer_nick = "owner" }.Create();
            new CeErpTradeCell { ctid = "bt-1-a", tid = "bt-1" }.Create();
            new CeErpTradeCell { ctid = "bt-2-a", tid = "no-such-trade" }.Create();
            Assert.Equal("owner", CeErpTradeCell.GetByCtid("bt-1-a").Trade.buyer_nick);
            Assert.Null(CeErpTradeCell.GetByCtid("bt-2-a").Trade);

            CeErpUserInfo info = new CeErpUserInfo { NickName = "person" };
            info.Create();
            CeErpUser user = new CeErpUser { Account = "bt-user", InfoID = info.ID };
            user.Create();
            Assert.Equal("person", CeErpUser.GetUserByCookie("bt-user", "").Person.NickName);

            CeErpPost post = new CeErpPost { Name = "post" };
            post.Create();
            // PostID 99999 is assumed to match no post row, which gives the null case for Post.
            new CeErpUserPost { UserID = 9001, PostID = post.ID }.Create();
            new CeErpUserPost { UserID = 9002, PostID = 99999 }.Create();
            Assert.Equal("post", CeErpUserPost.GetByUserID(9001).Post.Name);
            Assert.Null(CeErpUserPost.GetByUserID(9002).Post);
        }
    }
}
