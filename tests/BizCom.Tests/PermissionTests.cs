/*
 * Checks the saving and reading of module permissions for departments, posts and back-office
 * users. Modules are created with ModuleTests.Module, and grants are passed as comma-separated ID
 * strings. The department and organisation tests also cover deletes scoped by owner, where a wrong
 * org or user id must leave the row alone.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class PermissionTests
    {
        [Fact]
        public void ErpPermissionsAreSavedAndReadForDepartmentsAndPosts()
        {
            // Keeps only the IDs of three modules, one marked deleted, for use in the ID lists
            // below.
            int a = ModuleTests.Module<CeErpModular>("p8 a").ID, b = ModuleTests.Module<CeErpModular>("p8 b").ID, deleted = ModuleTests.Module<CeErpModular>("p8 deleted", isDel: true).ID;
            CeErpPermission.SaveOrgPermission("801", a + "," + b);
            CeErpPermission.SavePostPermission("81", "801", b + "," + deleted);
            // Post "0" reads the department-level set for org 801, which gives a and b.
            Assert.Equal(new[] { a, b }, Database.Ids(CeErpPermission.GetPermission("0", "801")));
            // Post 81 was granted b and the deleted module, but only b is expected back, so
            // deleted modules are filtered out.
            Assert.Equal(new[] { b }, Database.Ids(CeErpPermission.GetPermission("81", "801")));
            Assert.Equal(new[] { b }, Database.Ids(CeErpPermission.GetErpPermission(81)));
            Assert.Equal("p8 b", CeErpPermission.GetErpPermission(81).Rows[0]["Name"]);
            Assert.Contains(a, Database.Ids(CeErpPermission.GetErpAllPermission()));
        }

        [Fact]
        public void BackOfficePermissionsAreSavedReadAndDeleted()
        {
            int a = ModuleTests.Module<XModular>("x8 a").ID, b = ModuleTests.Module<XModular>("x8 b").ID;
            XPermission.SavePermission("82", "802", a + "," + b);
            // A second save for user 82 replaces the first set, leaving only b.
            XPermission.SavePermission("82", "802", b.ToString());
            Assert.Equal(new[] { b }, Database.Ids(XPermission.GetPermission("82")));
            // Only b's row remains, so deleting the first row found for user 82 must leave
            // nothing.
            XPermission.Del(XPermission.FindFirst(NHibernate.Criterion.Restrictions.Eq("UserID", 82)).ID);
            Assert.Empty(XPermission.GetPermission("82").Rows);
        }

        [Fact]
        public void SaveOrgPermissionReplacesTheDepartmentsSetAndKeepsPostRows()
        {
            int a = ModuleTests.Module<CeErpModular>("r8 a").ID, b = ModuleTests.Module<CeErpModular>("r8 b").ID, c = ModuleTests.Module<CeErpModular>("r8 c").ID;
            CeErpPermission.SaveOrgPermission("811", a + "," + b);
            CeErpPermission.SavePostPermission("83", "811", a.ToString());
            // Re-saving the department replaces a,b with c but must not touch post 83's row for a.
            CeErpPermission.SaveOrgPermission("811", c.ToString());
            // A trailing comma is expected to throw FormatException, and the assertion after it
            // shows the set is still c.
            Assert.Throws<FormatException>(() => CeErpPermission.SaveOrgPermission("811", a + ","));
            Assert.Equal(new[] { c }, Database.Ids(CeErpPermission.GetPermission("0", "811")));
            Assert.Equal(new[] { a }, Database.Ids(CeErpPermission.GetPermission("83", "811")));
        }

        [Fact]
        public void OrganisationsPostsAndUserPostsAreReadAndDeleted()
        {
            CeErpOrganization site = new CeErpOrganization { Name = "o9 site", Path = "" };
            site.Create();
            CeErpOrganization dept = new CeErpOrganization { Name = "o9 dept", ParentID = site.ID, Path = "|" + site.ID + "|" };
            dept.Create();
            // This Path starts with site's ID followed by the digit 1; for site ID 12 it is
            // "|121|". Get(site.ID) must not match it, which rules out a bare prefix match on the
            // ID.
            new CeErpOrganization { Name = "o9 other", Path = "|" + site.ID + "1|" }.Create();
            Assert.Contains(dept.ID, Database.Ids(CeErpOrganization.Get()));
            Assert.Equal(new[] { site.ID, dept.ID }, Database.Ids(CeErpOrganization.Get(site.ID)));
            Assert.Contains(site.ID, Database.Ids(CeErpOrganization.GetSite()));
            Assert.DoesNotContain(dept.ID, Database.Ids(CeErpOrganization.GetSite()));

            CeErpPost post = new CeErpPost { Name = "o9 post", OrgID = dept.ID };
            post.Create();
            // Del returns the number of rows removed: 0 when the org does not own the post, 1 when
            // it does.
            Assert.Equal(0, CeErpPost.Del(post.ID, dept.ID + 1));
            Assert.Equal(1, CeErpPost.Del(post.ID, dept.ID));

            CeErpUserPost first = new CeErpUserPost { UserID = 901, OrgID = dept.ID, PostID = post.ID };
            first.Create();
            CeErpUserPost second = new CeErpUserPost { UserID = 901, OrgID = dept.ID };
            second.Create();
            // Get needs both the user and the row ID to match, so user 902 gets null.
            Assert.Equal(second.ID, CeErpUserPost.Get(901, second.ID).ID);
            Assert.Null(CeErpUserPost.Get(902, second.ID));
            Assert.Equal(first.ID, CeErpUserPost.GetByUserID(901).ID);
            // A delete with the wrong user id leaves the row in place.
            CeErpUserPost.Del(first.ID, "902");
            Assert.NotNull(CeErpUserPost.Get(901, first.ID));
            CeErpUserPost.Del(first.ID, "901");
            CeErpUserPost.Del(second.ID);
            Assert.Null(CeErpUserPost.GetByUserID(901));
        }
    }
}
