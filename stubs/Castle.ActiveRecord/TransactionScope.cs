// Stand-in for Castle ActiveRecord: one NHibernate session and transaction for
// the calls made while the scope is open; committed at dispose unless VoteRollBack was called.
using System;
using NHibernate;

namespace Castle.ActiveRecord
{
    public class TransactionScope : IDisposable
    {
        [ThreadStatic]
        static TransactionScope current;

        readonly ITransaction transaction;
        bool rollBack;

        public TransactionScope()
        {
            Session = ActiveRecordMediator.Holder.Factory.OpenSession();
            transaction = Session.BeginTransaction();
            current = this;
        }

        internal static TransactionScope Current { get { return current; } }

        internal ISession Session { get; }

        public void VoteCommit()
        {
        }

        public void VoteRollBack()
        {
            rollBack = true;
        }

        public void Dispose()
        {
            current = null;
            try
            {
                if (rollBack)
                    transaction.Rollback();
                else
                    transaction.Commit();
            }
            finally
            {
                Session.Dispose();
            }
        }
    }
}
