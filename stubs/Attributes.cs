// Stand-in for the attributes of the Nolics.ORMapper.Base mapper: the markers that the mapped
// classes and query classes carry, and the value attributes that type their columns.
using System;

namespace Nolics.ORMapper.Base
{
    /// <summary>Marks a class whose instances are stored in the table TableName.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NObjectAttribute : Attribute
    {
        public string TableName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DataSourceAttribute : Attribute
    {
    }

    public enum NControlPropertyTypes
    {
        QueryGrid,
        AllowNull,
        Key,
        PrimaryKey
    }

    /// <summary>Designer hint; the mapper does not read it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NControlPropertyAttribute : Attribute
    {
        public NControlPropertyAttribute(NControlPropertyTypes type)
        {
        }
    }

    /// <summary>
    /// Base of the attributes that map a property to a column: SqlType is the column's type in the
    /// database, ToDS turns a query value into the value stored in such a column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ValueAttribute : Attribute
    {
        public abstract string SqlType { get; }

        public virtual object ToDS(object value)
        {
            return value;
        }
    }

    public class GuidValueAttribute : ValueAttribute
    {
        public bool AutoGenGUID { get; set; }

        public override string SqlType
        {
            get { return "uuid"; }
        }

        public static object ValueToDS(Guid value)
        {
            return value;
        }

        public static Guid ValueFromDS(object value)
        {
            return value == null ? Guid.Empty : (Guid)value;
        }
    }

    public class StringValueAttribute : ValueAttribute
    {
        /// <summary>Longest text the column holds; 0 leaves it unbounded.</summary>
        public int Length { get; set; }

        public override string SqlType
        {
            get { return Length > 0 ? "varchar(" + Length + ")" : "text"; }
        }
    }

    public class IntegerValueAttribute : ValueAttribute
    {
        public override string SqlType
        {
            get { return "integer"; }
        }

        public static object ValueToDS(int value)
        {
            return value;
        }

        public static int ValueFromDS(object value)
        {
            return value == null ? 0 : Convert.ToInt32(value);
        }
    }

    public class BooleanValueAttribute : ValueAttribute
    {
        public override string SqlType
        {
            get { return "boolean"; }
        }

        /// <summary>A query may give an int for a bool column: 0 is false, anything else true.</summary>
        public override object ToDS(object value)
        {
            return value is int ? (object)((int)value != 0) : value;
        }

        public static object SaveAsBool(bool value)
        {
            return value;
        }

        public static bool ValueFromDS(object value)
        {
            return value != null && (bool)value;
        }
    }

    /// <summary>An enum stored as its int value.</summary>
    public class EnumValueAttribute : ValueAttribute
    {
        public override string SqlType
        {
            get { return "integer"; }
        }

        public static int ValueFromDS(object value)
        {
            return value == null ? 0 : Convert.ToInt32(value);
        }
    }

    public enum ConstraintModes
    {
        /// <summary>A parent may be deleted only together with all of its children.</summary>
        Default,
        /// <summary>Children stay when their parent is deleted.</summary>
        None
    }

    /// <summary>
    /// Marks the property that links to a parent object; LinkFields names the properties of this
    /// class that hold the parent's key, separated by commas.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LinkToAttribute : Attribute
    {
        public string LinkFields { get; set; }
        public bool Indexed { get; set; }
        public ConstraintModes Constraint { get; set; }

        /// <summary>Group loading is not supported: no loader ever holds a group.</summary>
        public static bool LoadedInGroup(GroupLoader loader, object group)
        {
            return false;
        }

        public static void PreloadLink(object value)
        {
        }
    }

    /// <summary>Marks a relation to the children whose ChildLinkProperty links to this object.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RelationToAttribute : Attribute
    {
        public bool Transient { get; set; }
        public string ChildLinkProperty { get; set; }
    }

    /// <summary>Names a query class; there are no stored routines, so ProcedureName is not used.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class QueryProcedureAttribute : Attribute
    {
        public QueryProcedureAttribute(string name)
        {
        }

        public string ProcedureName { get; set; }
    }

    public enum QueryCondition
    {
        EqualsTo,
        Contains,
        GreaterThanOrEqualsTo,
        LessThanOrEqualsTo
    }

    /// <summary>
    /// Makes a property of a query class a condition on the column ConditionField. An Optional
    /// condition whose value is its type's default is left out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class QueryConditionAttribute : Attribute
    {
        public QueryConditionAttribute(QueryCondition condition)
        {
            Condition = condition;
        }

        public QueryCondition Condition { get; private set; }
        public string ConditionField { get; set; }
        public bool Optional { get; set; }
    }
}
