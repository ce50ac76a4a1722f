// Stand-in for Castle ActiveRecord: the finders and saves that BizCom calls,
// each handed to an NHibernate session (the open TransactionScope's, else a new one per call).
using System;
using System.Collections;
using Castle.ActiveRecord.Queries;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;

namespace Castle.ActiveRecord
{
    public abstract class ActiveRecordBase
    {
        /// <summary>Runs the query's HQL with its positional parameters; returns an array of the query's type.</summary>
        public static object ExecuteQuery(SimpleQuery query)
        {
            return Execute(session =>
            {
                IQuery q = session.CreateQuery(query.Hql);
                for (int i = 0; i < query.PositionalParameters.Length; i++)
                    q.SetParameter(i, query.PositionalParameters[i]);
                IList list = q.List();
                Array result = Array.CreateInstance(query.ReturnType, list.Count);
                list.CopyTo(result, 0);
                return result;
            });
        }

        public virtual void Create()
        {
            Execute(session => session.Save(this));
        }

        public virtual void Update()
        {
            Execute<object>(session => { session.Update(this); return null; });
        }

        internal static R Execute<R>(Func<ISession, R> work)
        {
            TransactionScope scope = TransactionScope.Current;
            if (scope != null)
            {
                R inScope = work(scope.Session);
                scope.Session.Flush();
                return inScope;
            }
            using (ISession session = ActiveRecordMediator.Holder.Factory.OpenSession())
            {
                R result = work(session);
                session.Flush();
                return result;
            }
        }
    }

    public abstract class ActiveRecordBase<T> : ActiveRecordBase
    {
        public static T FindFirst(params ICriterion[] criteria)
        {
            T[] found = Find(1, criteria);
            return found.Length > 0 ? found[0] : default(T);
        }

        public static T[] FindAll(params ICriterion[] criteria)
        {
            return Find(0, criteria);
        }

        /// <summary>True when a row matches the SQL filter (column names, "?" placeholders for the values).</summary>
        public static bool Exists(string filter, params object[] args)
        {
            // Every argument is bound as an NHibernate string in a raw SQL restriction, whatever
            // its .NET type. Castle ActiveRecord's Exists instead runs an HQL count query over the
            // class, where the filter names properties and the parameter types come from the
            // values.
            IType[] types = new IType[args.Length];
            for (int i = 0; i < types.Length; i++)
                types[i] = NHibernateUtil.String;
            return Execute(session => Convert.ToInt64(CreateCriteria(session)
                .Add(Expression.Sql(filter, args, types))
                .SetProjection(Projections.RowCount())
                .UniqueResult()) > 0);
        }

        public static void Save(T instance)
        {
            Execute<object>(session => { session.SaveOrUpdate(instance); return null; });
        }

        public static void Update(T instance)
        {
            Execute<object>(session => { session.Update(instance); return null; });
        }

        /// <summary>A query by T itself; refused when start-up did not map T, as NHibernate would query every mapped subclass's table.</summary>
        static ICriteria CreateCriteria(ISession session)
        {
            if (session.SessionFactory.GetClassMetadata(typeof(T)) == null)
                throw new InvalidOperationException(typeof(T).Name + " is not an ActiveRecord class; query its mapped subclass");
            return session.CreateCriteria(typeof(T));
        }

        static T[] Find(int max, ICriterion[] criteria)
        {
            return Execute(session =>
            {
                ICriteria c = CreateCriteria(session);
                foreach (ICriterion criterion in criteria)
                    c.Add(criterion);
                if (max > 0)
                    c.SetMaxResults(max);
                IList list = c.List();
                T[] result = new T[list.Count];
                list.CopyTo(result, 0);
                return result;
            });
        }
    }
}
