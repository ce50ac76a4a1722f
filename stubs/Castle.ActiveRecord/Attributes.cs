// Stand-in for Castle ActiveRecord: the mapping attributes that BizCom's entities carry.
using System;

namespace Castle.ActiveRecord
{
    public enum PrimaryKeyType { Native, Identity, Assigned, Manual }

    public enum CascadeEnum { None }

    public enum NotFoundBehaviour { Exception, Ignore }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActiveRecordAttribute : Attribute
    {
        public ActiveRecordAttribute(string table) { Table = table; }
        public string Table { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute() : this(PrimaryKeyType.Native) { }
        public PrimaryKeyAttribute(PrimaryKeyType generator) { Generator = generator; }
        public PrimaryKeyType Generator { get; set; }
    }

    /// <summary>
    /// Unlike Castle ActiveRecord's, this attribute takes no column name, so properties always map
    /// to a column of their own name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttribute : Attribute
    {
        public bool Insert { get; set; } = true;
        public bool Update { get; set; } = true;
        public bool Unique { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class BelongsToAttribute : Attribute
    {
        public BelongsToAttribute(string column) { Column = column; }
        public string Column { get; set; }
        public bool Insert { get; set; } = true;
        public bool Update { get; set; } = true;
        public CascadeEnum Cascade { get; set; }
        public NotFoundBehaviour NotFoundBehaviour { get; set; }
    }
}
