/*
 * Exercises the three login stores against a live database: CeErpUser staff accounts with their
 * CeErpUserInfo rows, XUser back-office accounts, and SUser site members, plus the separate
 * lc_user table. Helpers create rows through the record classes and patch columns by direct SQL.
 * Each test then reads rows back through the lookup, password, freeze, open and delete methods.
 * State carries from one call to the next, so the order of calls inside each test matters. All
 * these classes share one database, so they sit in the "Database" collection, which xUnit does not
 * run in parallel, and each test uses its own account names.
 */
using System;
using SQLData;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class AccountTests
    {
        /// <summary>
        /// Creates the info row first because its generated ID becomes the user's InfoID. Name and
        /// ticket derive from the account, so "j10" gives "j10 name" and "j10 ticket", which the
        /// lookups by name and cookie rely on.
        /// </summary>
        static CeErpUser StaffUser(string account, string pwd, int onDuty = 0)
        {
            CeErpUserInfo info = new CeErpUserInfo { NickName = account, OnDuty = onDuty };
            info.Create();
            CeErpUser user = new CeErpUser { Account = account, PassWord = pwd, Name = account + " name", InfoID = info.ID, Ticket = account + " ticket" };
            user.Create();
            return user;
        }

        /// <summary>
        /// Name, password, union id and mini open id all derive from the name, so "j12a" gives
        /// "pw-j12a", "u-j12a" and "o-j12a". usermoney is then set to 12.5 by direct SQL so
        /// GetUserMoney has a known balance to return.
        /// </summary>
        static SUser Member(string name, string mobile, string email = "")
        {
            SUser user = new SUser { lgName = name, lgPwd = "pw-" + name, NickName = name, Mobile = mobile, UserName = name, Email = email, unionid = "u-" + name, miniopenid = "o-" + name };
            user.Create();
            DbHelper.DbConn.ExecuteNonQuery("update S_User set usermoney=12.5 where ID=" + user.ID);
            return user;
        }

        [Fact]
        public void StaffAccountsLogInAndAreManaged()
        {
            CeErpUser user = StaffUser("j10", "pw", onDuty: 1);
            Assert.Equal(user.ID, CeErpUser.GetByUserName("j10 name").ID);
            Assert.Equal(user.ID, CeErpUser.Get(user.ID, "pw").ID);
            Assert.Equal(user.ID, CeErpUser.GetUserByCookie("j10", "j10 ticket").ID);
            // IsOnDuty reads the OnDuty value given to the info row by StaffUser, here 1.
            Assert.Equal(1, CeErpUser.IsOnDuty(user.ID));
            CeErpUser.ResetPwd(user.ID, "pw2");
            Assert.Equal(user.ID, CeErpUser.GetByLogin("j10", "pw2").ID);
            // ResetPersonPwd is keyed by the info ID rather than the user ID, yet it changes the
            // password of the same login.
            CeErpUser.ResetPersonPwd(user.InfoID, "pw3");
            Assert.Equal(user.ID, CeErpUser.GetByLogin("j10", "pw3").ID);

            // The new person's ID is taken as the highest ID in the table. OpenAccount then
            // creates a login whose account is the person's Code, starting with State 0 and not on
            // duty.
            DbHelper.DbConn.ExecuteNonQuery("insert into ce_erpperson(Code) values('j10 person')");
            int personId = Database.Scalar("select max(ID) from ce_erpperson");
            CeErpUserInfo.OpenAccount(personId, "first");
            CeErpUser opened = CeErpUser.GetByLogin("j10 person", "first");
            Assert.Equal((0, 0), (opened.State, CeErpUser.IsOnDuty(opened.ID)));
            // Del only sets State to 1, so the login still resolves. RealDel then removes it,
            // reports a positive count, and the lookup returns null.
            CeErpUserInfo.Del(personId, "");
            Assert.Equal(1, CeErpUser.GetByLogin("j10 person", "first").State);
            Assert.True(CeErpUserInfo.RealDel(personId) > 0);
            Assert.Null(CeErpUser.GetByLogin("j10 person", "first"));
        }

        [Fact]
        public void BackOfficeAccountsLogInAndAreManaged()
        {
            XUser user = new XUser { Account = "j11", PassWord = "pw", Ticket = "t11" };
            user.Create();
            // PersonID is set to 111 by SQL so the person-keyed calls below can match this user.
            DbHelper.DbConn.ExecuteNonQuery("update X_User set PersonID=111 where ID=" + user.ID);
            Assert.Equal(user.ID, XUser.Get(user.ID, "pw").ID);
            Assert.Equal(user.ID, XUser.GetUserByCookie("j11", "t11").ID);
            XUser.ResetPwd(user.ID, "pw2");
            Assert.Equal(user.ID, XUser.GetByLogin("j11", "pw2").ID);
            XUser.ResetPersonPwd(111, "pw3");
            // FreezeAccount and OpenAccount return 1 when user and person IDs match, moving State
            // to 1 and back to 0.
            Assert.Equal(1, XUser.FreezeAccount(user.ID, 111));
            Assert.Equal(1, XUser.GetByLogin("j11", "pw3").State);
            Assert.Equal(1, XUser.OpenAccount(user.ID, 111));
            Assert.Equal(0, XUser.GetByLogin("j11", "pw3").State);
            // With a person ID that does not match, RealDel deletes nothing and returns 0.
            Assert.Equal(0, XUser.RealDel(user.ID, 112));
            Assert.Equal(1, XUser.RealDel(user.ID, 111));
            XUser other = new XUser { Account = "j11 other" };
            other.Create();
            XUser.Del(other.ID);
            Assert.Null(XUser.GetUserByCookie("j11 other", ""));
        }

        [Fact]
        public void SiteMembersAreFoundByEveryKey()
        {
            SUser a = Member("j12a", "13800000012", "a@j12.test");
            SUser b = Member("j12b", "13900000012");
            Assert.Equal(a.ID, SUser.Get("j12a", "pw-j12a").ID);
            // UserLogin accepts the mobile number as the login key and stores the given IP, which
            // the later lookup by ID reads back.
            Assert.Equal("10.0.0.12", SUser.UserLogin("13800000012", "pw-j12a", "10.0.0.12", "t-j12a").LoginIP);
            Assert.Equal("10.0.0.12", SUser.GetUserByUserId(a.ID.ToString()).LoginIP);
            Assert.Equal(a.ID, SUser.GetByWeixin("u-j12a").ID);
            // The first argument matches no row, yet the member is still found through the mini
            // open id.
            Assert.Equal(b.ID, SUser.GetByWeixinMiniOpenId("none", "o-j12b").ID);
            Assert.Equal(b.ID, SUser.GetByWeixinMiniOpenId("o-j12b").ID);
            Assert.Equal(b.ID, SUser.GetUserByMobile("13900000012").ID);
            Assert.Equal(a.ID, SUser.GetUserByUserId(a.ID.ToString(), "pw-j12a").ID);
            Assert.Equal(a.ID, SUser.GetUserByCookie("a@j12.test", "t-j12a").ID);
            Assert.Equal(b.ID, SUser.GetUserByPassWord("13900000012", "pw-j12b").ID);
            // The empty leading arguments do not narrow the search, so the mobile alone finds the
            // member.
            Assert.Equal(b.ID, SUser.GetUserBySomeCondition("", "", "13900000012").ID);
            Assert.Equal(a.ID, SUser.GetByUserMail("j12a", "a@j12.test").ID);
            Assert.Equal(a.ID, SUser.GetByIdMail(a.ID, "a@j12.test").ID);
            Assert.Equal(a.ID, SUser.GetByMail("a@j12.test").ID);
            Assert.Equal(b.ID, SUser.GetUser("13900000012").ID);
            Assert.Equal(12.5, SUser.GetUserMoney(a.ID));
            Assert.Equal("o-j12a", SUser.GetOpenId(a.ID));
            Assert.True(SUser.CheckExits("NickName", "j12b"));
            Assert.True(SUser.CheckExitsUser("j12b"));
            // The placeholders are filled in order from the comma-separated value string.
            Assert.True(SUser.CheckExitsByWhere("NickName=? and Mobile=?", "j12b,13900000012"));

            // lc_user is a separate table written by direct SQL; the nickname and email checks and
            // ResetPwd act on it.
            DbHelper.DbConn.ExecuteNonQuery("insert into lc_user(UserName,NickName,Mobile,Email,PassWord) values('j12c','nick12','13700000012','c@j12.test','x')");
            Assert.True(SUser.CheckExitsNickName("nick12"));
            Assert.True(SUser.CheckUser("c@j12.test"));
            int lcId = Database.Scalar("select ID from lc_user where UserName='j12c'");
            // ResetPwd takes the ID as a string and writes a fixed stored value, which the
            // assertion compares exactly.
            SUser.ResetPwd(lcId.ToString());
            Assert.Equal("4kTUiQQOdDM=", DbHelper.DbConn.ExecuteScalar("select PassWord from lc_user where ID=" + lcId));

            // UserSave stores a member with an empty password and records the IP, so Get with an
            // empty password finds it until Del removes it.
            SUser created = new SUser { lgName = "j12d" };
            SUser.UserSave(created, "10.0.0.13", "");
            Assert.Equal("10.0.0.13", SUser.Get("j12d", "").LoginIP);
            SUser.Del(created.ID);
            Assert.Null(SUser.Get("j12d", ""));
        }

        [Fact]
        public void LoginFindsTheUserAndAWrongPasswordFindsNone()
        {
            CeErpUser staff = StaffUser("r10 login", "right");
            Assert.Equal(staff.ID, CeErpUser.GetByLogin("r10 login", "right").ID);
            Assert.Null(CeErpUser.GetByLogin("r10 login", "wrong"));   // SQL text
            Assert.Null(CeErpUser.Get(staff.ID, "wrong"));             // HQL
            Member("r12", "13600000012");
            Assert.Null(SUser.UserLogin("13600000012", "wrong", "10.0.0.1", ""));   // SQL with parameters
        }

        [Fact]
        public void OpenAccountSetsThePasswordOnlyWhenEmptyAndFreezeBlocks()
        {
            // One login starts with an empty password and one with a set password, so the two
            // cases of OpenAccount can be compared.
            CeErpUser empty = StaffUser("r10 empty", "");
            CeErpUser set = StaffUser("r10 set", "kept");
            // Freezing sets State 1 and isOpen false, and the frozen login still resolves with its
            // empty password.
            CeErpUser.FreezeAccount(empty.ID);
            CeErpUser frozen = CeErpUser.GetByLogin("r10 empty", "");
            Assert.Equal((1, false), (frozen.State, frozen.isOpen));
            CeErpUser.OpenAccount(empty.ID, "new");
            // OpenAccount writes the new password only where none is stored, so "r10 set" keeps
            // "kept" and a login with "new" fails for it.
            CeErpUser.OpenAccount(set.ID, "new");
            CeErpUser opened = CeErpUser.GetByLogin("r10 empty", "new");
            Assert.Equal((0, true), (opened.State, opened.isOpen));
            Assert.True(CeErpUser.GetByLogin("r10 set", "kept").isOpen);
            Assert.Null(CeErpUser.GetByLogin("r10 set", "new"));
        }

        [Fact]
        public void UserInfoOpenAccountCreatesTheLoginOnceAndReactivatesIt()
        {
            DbHelper.DbConn.ExecuteNonQuery("insert into ce_erpperson(Code) values('r10 person')");
            int personId = Database.Scalar("select max(ID) from ce_erpperson");
            CeErpUserInfo.OpenAccount(personId, "pw");
            CeErpUserInfo.FreezeAccount(personId);
            Assert.Equal(1, CeErpUser.GetByLogin("r10 person", "pw").State);
            // A second OpenAccount for the same person creates no second login and keeps the first
            // password "pw", but it resets State to 0.
            CeErpUserInfo.OpenAccount(personId, "other");
            Assert.Equal(1, Database.Scalar("select count(0) from ce_erpuser where PersonID=" + personId));
            Assert.Equal(0, CeErpUser.GetByLogin("r10 person", "pw").State);
        }

        [Fact]
        public void RealDelRemovesTheUserAndItsInfo()
        {
            CeErpUser user = StaffUser("r10 del", "pw");
            // RealDel also removes the CeErpUserInfo row, so the lookup by InfoID returns null.
            CeErpUser.RealDel(user.ID);
            Assert.Null(CeErpUser.GetByLogin("r10 del", "pw"));
            Assert.Null(CeErpUserInfo.Get(user.InfoID));
        }

        [Fact]
        public void VerifyMobileAcceptsTheRecordedCodeAndRejectsAnother()
        {
            SUser member = Member("j13", "");
            // SendSmsVerify returns an empty string on success and a message when the mobile is
            // empty.
            Assert.Equal("", SUser.SendSmsVerify(member.ID, "13500000013", "4711"));
            Assert.NotEqual("", SUser.SendSmsVerify(member.ID, "", "4711"));
            // A wrong code returns a message and leaves the mobile unbound. The recorded code
            // "4711" binds it, after which GetUserByMobile finds the member.
            Assert.NotEqual("", SUser.VerifyMobile(member.ID, "13500000013", "1234"));
            Assert.Null(SUser.GetUserByMobile("13500000013"));
            Assert.Equal("", SUser.VerifyMobile(member.ID, "13500000013", "4711"));
            Assert.Equal(member.ID, SUser.GetUserByMobile("13500000013").ID);
        }
    }
}
