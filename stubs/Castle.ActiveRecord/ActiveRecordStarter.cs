// Stand-in for Castle ActiveRecord: start-up, which maps every [ActiveRecord] class
// to NHibernate by reflection (hbm XML) and builds the one session factory that all calls use.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using NHibernate.Cfg;

namespace Castle.ActiveRecord
{
    public static class ActiveRecordStarter
    {
        static readonly XNamespace Hbm = "urn:nhibernate-mapping-2.2";

        /// <summary>Maps the [ActiveRecord] classes of the assembly and opens the session factory
        /// over the given NHibernate properties (dialect, driver, connection string, ...).</summary>
        public static void Initialize(Assembly assembly, IDictionary<string, string> properties)
        {
            Configuration cfg = new Configuration();
            cfg.SetProperties(properties);
            foreach (Type type in assembly.GetTypes())
            {
                if (type.GetCustomAttribute<ActiveRecordAttribute>(false) != null)
                    cfg.AddXmlString(Map(type).ToString());
            }
            ActiveRecordMediator.Holder = new SessionFactoryHolder(cfg.BuildSessionFactory());
        }

        static XDocument Map(Type type)
        {
            ActiveRecordAttribute ar = type.GetCustomAttribute<ActiveRecordAttribute>(false);
            XElement cls = new XElement(Hbm + "class",
                new XAttribute("name", ClassName(type)),
                new XAttribute("table", ar.Table),
                new XAttribute("lazy", "false"));
            List<XElement> members = new List<XElement>();
            HashSet<string> seen = new HashSet<string>();
            // The most derived declaration of a name wins, so a property hidden with "new" is mapped once.
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (!seen.Add(p.Name))
                        continue;
                    PrimaryKeyAttribute pk = p.GetCustomAttribute<PrimaryKeyAttribute>();
                    PropertyAttribute prop = p.GetCustomAttribute<PropertyAttribute>();
                    BelongsToAttribute belongs = p.GetCustomAttribute<BelongsToAttribute>();
                    if (pk != null)
                    {
                        bool generated = pk.Generator == PrimaryKeyType.Native || pk.Generator == PrimaryKeyType.Identity;
                        cls.AddFirst(new XElement(Hbm + "id",
                            new XAttribute("name", p.Name),
                            new XAttribute("column", p.Name),
                            new XElement(Hbm + "generator", new XAttribute("class", generated ? "native" : "assigned"))));
                    }
                    else if (prop != null)
                    {
                        // The column is always the property's own name here; Castle ActiveRecord's
                        // Property can name a different column.
                        members.Add(new XElement(Hbm + "property",
                            new XAttribute("name", p.Name),
                            new XAttribute("column", p.Name),
                            new XAttribute("insert", Bool(prop.Insert)),
                            new XAttribute("update", Bool(prop.Update)),
                            new XAttribute("unique", Bool(prop.Unique))));
                    }
                    else if (belongs != null)
                    {
                        // cascade is always none in this stub, whatever BelongsTo's Cascade holds;
                        // Castle ActiveRecord maps that setting into the many-to-one.
                        members.Add(new XElement(Hbm + "many-to-one",
                            new XAttribute("name", p.Name),
                            new XAttribute("class", ClassName(p.PropertyType)),
                            new XAttribute("column", belongs.Column),
                            new XAttribute("not-found", belongs.NotFoundBehaviour == NotFoundBehaviour.Ignore ? "ignore" : "exception"),
                            new XAttribute("insert", Bool(belongs.Insert)),
                            new XAttribute("update", Bool(belongs.Update)),
                            new XAttribute("cascade", "none")));
                    }
                }
            }
            cls.Add(members);
            return new XDocument(new XElement(Hbm + "hibernate-mapping", cls));
        }

        static string ClassName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        static string Bool(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
