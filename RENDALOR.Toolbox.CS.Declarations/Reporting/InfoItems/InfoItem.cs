using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Toolbox.General.Objects;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems
{
    /// <summary>
    /// Base of the information items a chemical list collects for the report. Two items are equal when they are of the
    /// same kind and say the same (<see cref="EqualContent"/>); the <see cref="Id"/> only tells instances apart.
    /// </summary>
    [DataContract]
    public abstract class InfoItem : IInformationItem
    {
        protected InfoItem(bool isUserCreated)
        {
            Id = Guid.NewGuid();
            IsUserCreated = isUserCreated;
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public bool IsUserCreated { get; private set; }

        public abstract string Caption { get; }

        public virtual string Domain => "Chemical list";

        public virtual InformationIcon IconType => InformationIcon.Text;

        public virtual InformationAggregation Aggregation => InformationAggregation.UseLastByType;

        public virtual string ReportProcessor => null;

        public virtual IEnumerable<IToolboxObjectId> GetRequiredObjects()
        {
            return Enumerable.Empty<IToolboxObjectId>();
        }

        public IInformationItem DeepClone()
        {
            return (IInformationItem)MemberwiseClone();
        }

        /// <summary>
        /// Takes the state of <paramref name="other"/> (of the same kind), keeping the own id.
        /// </summary>
        public virtual void UpdateFrom(IInformationItem other)
        {
            if (other == null || other.GetType() != GetType())
                throw new ArgumentException($"Cannot update {GetType().Name} from {other?.GetType().Name}");
            IsUserCreated = other.IsUserCreated;
        }

        protected virtual bool EqualContent(IInformationItem other)
        {
            return true;
        }

        public bool Equals(IInformationItem other)
        {
            return other != null && other.GetType() == GetType() && EqualContent(other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IInformationItem);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
    }

    /// <summary>
    /// Item about some of the chemicals of a list; <see cref="ChemicalsToReport"/> below zero means all.
    /// </summary>
    [DataContract]
    public abstract class ChemicalsAbstractInfoItem : InfoItem
    {
        protected ChemicalsAbstractInfoItem(bool isUserCreated, int chemicalsToReport = -1) : base(isUserCreated)
        {
            ChemicalsToReport = chemicalsToReport;
        }

        [DataMember]
        public int ChemicalsToReport { get; set; }

        public override void UpdateFrom(IInformationItem other)
        {
            base.UpdateFrom(other);
            ChemicalsToReport = ((ChemicalsAbstractInfoItem)other).ChemicalsToReport;
        }
    }

    /// <summary>
    /// The members of the category.
    /// </summary>
    [DataContract]
    public class CategoryMembersInfoItem : ChemicalsAbstractInfoItem
    {
        public CategoryMembersInfoItem(bool isUserCreated) : base(isUserCreated)
        {
        }

        public override string Caption => "Category members";

        public override InformationIcon IconType => InformationIcon.Table;
    }

    /// <summary>
    /// The composition (purity) of the members of the category.
    /// </summary>
    [DataContract]
    public class CategoryPurityInfoItem : ChemicalsAbstractInfoItem
    {
        public CategoryPurityInfoItem(bool isUserCreated) : base(isUserCreated)
        {
        }

        public override string Caption => "Category members purity";

        public override InformationIcon IconType => InformationIcon.Table;
    }

    /// <summary>
    /// The composition (purity) of the target chemical.
    /// </summary>
    [DataContract]
    public class TargetPurityInfoItem : InfoItem
    {
        public TargetPurityInfoItem(bool isUserCreated) : base(isUserCreated)
        {
        }

        public override string Caption => "Target purity";
    }

    /// <summary>
    /// The target chemical.
    /// </summary>
    [DataContract]
    public class TargetInformationInfoItem : InfoItem
    {
        public TargetInformationInfoItem(Substance.ChemicalRef target, bool isUserCreated) : base(isUserCreated)
        {
            Target = target;
        }

        [DataMember]
        public Substance.ChemicalRef Target { get; private set; }

        public override string Caption => "Target chemical";

        public override InformationIcon IconType => InformationIcon.ChemDepict;

        protected override bool EqualContent(IInformationItem other)
        {
            return ((TargetInformationInfoItem)other).Target?.Id == Target?.Id;
        }

        public override void UpdateFrom(IInformationItem other)
        {
            base.UpdateFrom(other);
            Target = ((TargetInformationInfoItem)other).Target;
        }
    }

    /// <summary>
    /// How the data of the target endpoint vary among the chemicals of the list.
    /// </summary>
    [DataContract]
    public class EndpointDataVariationInfoItem : InfoItem
    {
        public EndpointDataVariationInfoItem(bool isUserCreated) : base(isUserCreated)
        {
        }

        public override string Caption => "Endpoint data variation";

        public override InformationIcon IconType => InformationIcon.Table;
    }

    /// <summary>
    /// Information added by OASIS tools; every such item is kept.
    /// </summary>
    [DataContract]
    public class OasisInfoItem : InfoItem
    {
        public OasisInfoItem(string caption, bool isUserCreated) : base(isUserCreated)
        {
            _caption = caption;
        }

        [DataMember]
        private string _caption;

        public override string Caption => _caption;

        public override InformationAggregation Aggregation => InformationAggregation.UseAll;

        protected override bool EqualContent(IInformationItem other)
        {
            return ((OasisInfoItem)other)._caption == _caption;
        }
    }

    /// <summary>
    /// The sources of information applied to a list.
    /// </summary>
    [Flags]
    [DataContract]
    public enum InformationSources
    {
        [EnumMember]
        None = 0
    }
}
