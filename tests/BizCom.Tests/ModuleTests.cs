/*
 * Checks the module-tree queries of two module classes against the shared database. Rows are
 * seeded with Module, with permission entities, and with raw SQL into LC_SysRoleToResource, whose
 * ResCode is matched against the module Code that Module sets to the name. The tests also cover
 * BuilderOperate, which generates operation child nodes, and AddPermission, which copies a
 * parent's grants to a child without duplicating them.
 */
using System;
using System.Data;
using System.Linq;
using SQLData;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class ModuleTests
    {
        /// <summary>A saved module (Code and Tag = name); also used by PermissionTests.</summary>
        internal static T Module<T>(string name, int parentId = 0, string path = "", bool isOperate = false, bool isDel = false) where T : DicSysBase, new()
        {
            // Paths are written as "" for a root and "|parentId|" for a child, and callers follow
            // that layout.
            T m = new T { Name = name, Code = name, ParentID = parentId, Path = path, IsDel = isDel };
            // isOperate and Tag are set by name because the DicSysBase constraint does not expose
            // them. For a T without such a public property, GetProperty returns null and SetValue
            // throws.
            typeof(T).GetProperty("isOperate").SetValue(m, isOperate);
            typeof(T).GetProperty("Tag").SetValue(m, name);
            // Create persists the row, so the returned module carries its database ID, which
            // callers use as ParentID and in paths.
            m.Create();
            return m;
        }

        [Fact]
        public void ErpModulesAreListedByOrgRoleAndOperation()
        {
            CeErpModular page = Module<CeErpModular>("j7 page", 0, "");
            CeErpModular button = Module<CeErpModular>("j7 button", page.ID, "|" + page.ID + "|", isOperate: true);
            CeErpModular gone = Module<CeErpModular>("j7 gone", 0, "", isDel: true);
            new CeErpPermission { OrgID = 701, ModularID = page.ID }.Create();
            // Org 701 has rows for both page and button, but button's row also has PostID 3.
            // GetOrgModular("701") is expected to return only page.
            new CeErpPermission { OrgID = 701, PostID = 3, ModularID = button.ID }.Create();
            // ResCode 'j7 button' equals button's Code, which links role 71 to button alone.
            DbHelper.DbConn.ExecuteNonQuery("insert into LC_SysRoleToResource(RoleID,ResCode) values(71,'j7 button')");

            Assert.Contains(page.ID, Database.Ids(CeErpModular.GetModular()));
            Assert.DoesNotContain(gone.ID, Database.Ids(CeErpModular.GetModular()));
            Assert.Equal(new[] { page.ID }, Database.Ids(CeErpModular.GetOrgModular("701")));
            // GetModularNoOperate must keep page and drop button, the only row created with
            // isOperate true.
            Assert.Contains(page.ID, Database.Ids(CeErpModular.GetModularNoOperate()));
            Assert.DoesNotContain(button.ID, Database.Ids(CeErpModular.GetModularNoOperate()));
            Assert.Equal(new[] { button.ID }, Database.Ids(CeErpModular.GetResourceByRoleID(71)));
        }

        [Fact]
        public void BackOfficeModulesAreListedByOrgRoleAndOperation()
        {
            XModular page = Module<XModular>("x7 page", 0, "");
            XModular button = Module<XModular>("x7 button", page.ID, "|" + page.ID + "|", isOperate: true);
            new CeErpPermission { OrgID = 702, ModularID = page.ID }.Create();
            DbHelper.DbConn.ExecuteNonQuery("insert into LC_SysRoleToResource(RoleID,ResCode) values(72,'x7 page')");

            Assert.Contains(button.ID, Database.Ids(XModular.GetModular()));
            Assert.Equal(new[] { page.ID }, Database.Ids(XModular.GetOrgModular("702")));
            Assert.DoesNotContain(button.ID, Database.Ids(XModular.GetModularNoOperate()));
            Assert.Equal(new[] { page.ID }, Database.Ids(XModular.GetResourceByRoleID(72)));
            // Page already has button as a child, and BuilderOperate adds four more (view, add,
            // edit, del), so five rows have ParentID equal to page.ID.
            XModular.BuilderOperate(page.ID.ToString());
            Assert.Equal(5, XModular.GetModular().Select("ParentID=" + page.ID).Length);
        }

        [Fact]
        public void BuilderOperateAddsFourChildrenUnderTheModulePath()
        {
            CeErpModular parent = Module<CeErpModular>("r7 parent", 0, "|");
            int before = CeErpModular.GetModular().Rows.Count;
            // "r7" is not a module ID, so the call must add nothing and leave the row count
            // unchanged.
            CeErpModular.BuilderOperate("r7");
            Assert.Equal(before, CeErpModular.GetModular().Rows.Count);
            CeErpModular.BuilderOperate(parent.ID.ToString());
            DataRow[] children = CeErpModular.GetModular().Select("ParentID=" + parent.ID, "Sort");
            // Ordered by Sort, the generated Tags are the parent's Tag plus _view, _add, _edit and
            // _del.
            Assert.Equal(new[] { "r7 parent_view", "r7 parent_add", "r7 parent_edit", "r7 parent_del" }, children.Select(r => (string)r["Tag"]));
            // The parent's Path is "|", and the children are expected to get "|<parentId>|".
            Assert.All(children, r => Assert.Equal("|" + parent.ID + "|", r["Path"]));
            Assert.All(children, r => Assert.True((bool)r["isOperate"]));
        }

        [Fact]
        public void AddPermissionCopiesTheParentsGrantsOnce()
        {
            CeErpModular parent = Module<CeErpModular>("r7 grants", 0, "");
            CeErpModular child = Module<CeErpModular>("r7 grants child", parent.ID, "|" + parent.ID + "|");
            new CeErpPermission { OrgID = 711, PostID = 0, ModularID = parent.ID }.Create();
            new CeErpPermission { OrgID = 712, PostID = 5, ModularID = parent.ID }.Create();
            CeErpModular.AddPermission(child.ID.ToString());
            // The second call must not add rows: the child ends with exactly one copy of each
            // parent grant, ordered by OrgID, with PostID kept (711/0, 712/5).
            CeErpModular.AddPermission(child.ID.ToString());
            DataTable copied = ComBase<CeErpPermission>.SimpleQuery(0, "OrgID,PostID", "OrgID", "ModularID=" + child.ID);
            Assert.Equal(new[] { (711, 0), (712, 5) }, copied.Rows.Cast<DataRow>().Select(r => ((int)r["OrgID"], (int)r["PostID"])));
        }
    }
}
