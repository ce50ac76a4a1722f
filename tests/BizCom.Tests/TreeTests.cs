/*
 * Checks the tree operations shared through DicSysBase on several tree tables. These cover reading
 * rows and single fields, creating numbered child lines, deleting children, moving a node and its
 * subtree, and rebuilding empty paths. Paths list the ancestor IDs between pipes, such as
 * "|root|child|" for a grandchild, with "" for a root, and most tests assert those strings
 * directly.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class TreeTests
    {
        /// <summary>
        /// Creates a node with the given path as written; nothing here derives Path from ParentID.
        /// </summary>
        static T Node<T>(string name, int parentId, string path, int sort = 0) where T : DicSysBase, new()
        {
            T node = new T { Name = name, ParentID = parentId, Path = path, Sort = sort };
            node.Create();
            return node;
        }

        [Fact]
        public void TreeDictionaryReadsAndWritesNodes()
        {
            CeErpOrganization root = Node<CeErpOrganization>("T5 root", 0, "");
            CeErpOrganization child = Node<CeErpOrganization>("T5 child", root.ID, "|" + root.ID + "|", 1);
            CeErpOrganization tree = new CeErpOrganization();

            // With 0 both T5 rows are returned, and with 1 only one is.
            Assert.Equal(2, tree.GetDataTable(0, "Name like 'T5%'").Rows.Count);
            Assert.Single(tree.GetDataTable(1, "Name like 'T5%'").Rows);
            Assert.Equal(2, DicSysBase.GetTable("CE_ErpOrganization", "Name like 'T5%'").Rows.Count);
            CeErpOrganization loaded = (CeErpOrganization)tree.GetEntity(child.ID);
            Assert.Equal(("T5 child", root.ID, 1), (loaded.Name, loaded.ParentID, loaded.Sort));
            Assert.Equal("T5 root", tree.GetParentName(root.ID));
            Assert.Equal("|" + root.ID + "|", tree.GetParentPath(child.ID));
            Assert.Equal(1, (int)tree.GetParentFields("Name,Sort", child.ID)["Sort"]);
            Assert.Equal("|" + root.ID + "|", DicSysBase.GetFieldByName("Path", "CE_ErpOrganization", "T5 child"));
            Assert.Equal(child.ID, DicSysBase.GetIDByName("CE_ErpOrganization", "T5 child"));

            tree.SaveLine(root.ID, "T5 line ", 1, 2, "CE_ErpOrganization");
            Assert.Equal(new[] { "T5 line 01", "T5 line 02" },
                tree.GetDataTable("ParentID=" + root.ID + " and Name like 'T5 line%'").Rows.Cast<DataRow>().Select(r => (string)r["Name"]));

            // Removes root's children but keeps root itself.
            tree.DelChild(root.ID);
            Assert.Equal(0, DicSysBase.GetIDByName("CE_ErpOrganization", "T5 child"));
            Assert.Equal(root.ID, DicSysBase.GetIDByName("CE_ErpOrganization", "T5 root"));
        }

        [Fact]
        public void TransModularMovesTheNodeUnderItsNewParent()
        {
            CeErpOpt from = Node<CeErpOpt>("from", 0, "");
            CeErpOpt to = Node<CeErpOpt>("to", 0, "");
            CeErpOpt node = Node<CeErpOpt>("moved", from.ID, "|" + from.ID + "|");
            CeErpOpt leaf = Node<CeErpOpt>("leaf", node.ID, "|" + from.ID + "|" + node.ID + "|");
            // Moving node under to with sort 5 sets its Path to "|to|", its ParentID to to, and
            // its Sort to 5.
            new CeErpOpt().TransModular(node.ID, to.ID, 5, "CE_ErpOpt");
            DataRow row = new CeErpOpt().GetDataTable("ID=" + node.ID).Rows[0];
            Assert.Equal(("|" + to.ID + "|", to.ID, 5), ((string)row["Path"], (int)row["ParentID"], (int)row["Sort"]));
            new CeErpOpt().TransModular(to.ID, from.ID, 0, "CE_ErpOpt");   // a level deeper, with its subtree
            // Leaf was two levels under from; after the move its path is |from|to|node|.
            Assert.Equal("|" + from.ID + "|" + to.ID + "|" + node.ID + "|", new CeErpOpt().GetParentPath(leaf.ID));
        }

        [Fact]
        public void UpdatePathFillsEmptyPathsFromTheParent()
        {
            SConcealType root = Node<SConcealType>("root", 0, "");
            SConcealType child = Node<SConcealType>("child", root.ID, "");
            SConcealType grandchild = Node<SConcealType>("grandchild", child.ID, "");
            SConcealType kept = Node<SConcealType>("kept", root.ID, "|kept|");
            // Fills only empty paths by walking the parent chain: child gets "|root|" and
            // grandchild gets "|root|child|". "|kept|" stays as written and root stays "".
            DicSysBase.UpdatePath("S_ConcealType");
            Assert.Equal("|" + root.ID + "|", new SConcealType().GetParentPath(child.ID));
            Assert.Equal("|" + root.ID + "|" + child.ID + "|", new SConcealType().GetParentPath(grandchild.ID));
            Assert.Equal("|kept|", new SConcealType().GetParentPath(kept.ID));
            Assert.Equal("", new SConcealType().GetParentPath(root.ID));
        }

        [Fact]
        public void CategoriesAreInsertedRenamedAndDeleted()
        {
            // An id of 0 inserts a new category; an existing id renames that row, as the next
            // lines check.
            CategoryService.SaveCategory("CE_ErpPost", "cat job6", 0);
            int id = (int)CategoryService.GetCategory("CE_ErpPost", "Name='cat job6'").Rows[0]["ID"];
            CategoryService.SaveCategory("CE_ErpPost", "cat job6 renamed", id);
            Assert.Empty(CategoryService.GetCategory("CE_ErpPost", "Name='cat job6'").Rows);
            Assert.Single(CategoryService.GetCategory("CE_ErpPost", "Name='cat job6 renamed'").Rows);
            CategoryService.DelCategory("CE_ErpPost", id);
            Assert.Empty(CategoryService.GetCategory("CE_ErpPost", "ID=" + id).Rows);
        }
    }
}
