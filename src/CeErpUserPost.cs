/*
 * Maps CE_ErpUserPost link rows that tie a user to an organization and a post, and also loads the
 * post as a CeErpPost object. Writes go through the PostID number while Post is read-only, so
 * changing a user's post means setting PostID and saving. The two Del overloads delete with raw
 * SQL after parsing their keys. Get and GetByUserID return the first matching row, or null.
 */
using SQLData;
using System;
using System.Linq;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;


namespace BizCom
{
    [ActiveRecord("CE_ErpUserPost")]
    public class CeErpUserPost : ComBase<CeErpUserPost>
    {
        #region private member
        private CeErpPost _post;
        private int _userID = 0;
        private int _orgID = 0;
        private int _postID = 0;
        #endregion
        #region public member

        [PrimaryKey(PrimaryKeyType.Native)]
        public Int32 ID { get; set; }
        [Property]
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [Property]
        public int OrgID
        {
            get
            {
                return _orgID;
            }
            set
            {
                _orgID = value;
            }
        }
        /// <summary>
        /// Insert and Update are off because PostID maps the same column. NotFoundBehaviour.Ignore
        /// leaves Post null when no post row exists, instead of failing the load. Cascade None
        /// keeps saves of this record from touching the post.
        /// </summary>
        [BelongsTo("PostID", Cascade = CascadeEnum.None, Insert = false, Update = false, NotFoundBehaviour = NotFoundBehaviour.Ignore)]
        public CeErpPost Post
        {
            get
            {
                return _post;
            }
            set
            {
                _post = value;
            }
        }
        [Property]
        public int PostID
        {
            get
            {
                return _postID;
            }
            set
            {
                _postID = value;
            }
        }
        #endregion

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">记录编号</param>
        public static void Del(object id)
        {
            long key;
            // Only a whole number reaches the SQL text, so an id of 9 deletes row 9, and a null id
            // or "x" returns without a query.
            if (id == null || !long.TryParse(id.ToString(), out key))
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("delete from CE_ErpUserPost where id={0}", key);
            ExecuteNonQuery(strSql.ToString());
        }
        public static void Del(object id,string personId)
        {
            long key;
            long userKey;
            // Both keys must parse as whole numbers or nothing runs. Adding UserID limits the
            // delete to that user's row, so id 5 with personId "7" yields "where id=5 and
            // UserID=7".
            if (id == null || !long.TryParse(id.ToString(), out key) || !long.TryParse(personId, out userKey))
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("delete from CE_ErpUserPost where id={0} and UserID={1}", key, userKey);
            ExecuteNonQuery(strSql.ToString());
        }
        /// <summary>
        /// 读东西
        /// </summary>
        /// <param name="personId">用户编号</param>
        /// <param name="id">id值</param>
        /// <returns>一个对象</returns>
        public static CeErpUserPost Get(int personId, object id)
        {
            // Convert.ToInt32 turns a null id into 0 and throws a FormatException for text that is
            // not a number.
            return FindFirst(Restrictions.And(Restrictions.Eq("UserID", personId), Restrictions.Eq("ID", Convert.ToInt32(id))));
        }
        public static CeErpUserPost GetByUserID(int uid)
        {
            // A user may have several post rows, and only the first one the database returns comes
            // back.
            return FindFirst(
                Restrictions.Eq("UserID", uid)
                );
        }

    }
}
