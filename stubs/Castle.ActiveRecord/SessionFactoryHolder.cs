// Stand-in for Castle ActiveRecord: hands out NHibernate sessions for raw SQL.
using System;
using System.Data;
using System.Data.Common;
using Castle.ActiveRecord.Framework;
using NHibernate;

namespace Castle.ActiveRecord.Framework
{
    public interface ISessionFactoryHolder
    {
        ISession CreateSession(Type type);
    }
}

namespace Castle.ActiveRecord
{
    public static class ActiveRecordMediator
    {
        internal static SessionFactoryHolder Holder;

        public static ISessionFactoryHolder GetSessionFactoryHolder()
        {
            return Holder;
        }
    }

    internal class SessionFactoryHolder : ISessionFactoryHolder
    {
        internal SessionFactoryHolder(ISessionFactory factory) { Factory = factory; }

        internal ISessionFactory Factory { get; }

        /// <summary>A new session, or inside a TransactionScope a child session on the scope's connection
        /// and transaction, so that the caller may dispose it.</summary>
        public ISession CreateSession(Type type)
        {
            TransactionScope scope = TransactionScope.Current;
            if (scope != null)
                return scope.Session.SessionWithOptions().Connection().OpenSession();
            return Factory.OpenSession();
        }
    }

    /// <summary>NHibernate 4's ITransaction.Enlist(IDbCommand), which BizCom calls; NHibernate 5 takes a DbCommand.</summary>
    public static class TransactionExtensions
    {
        public static void Enlist(this ITransaction transaction, IDbCommand command)
        {
            transaction.Enlist((DbCommand)command);
        }
    }
}
