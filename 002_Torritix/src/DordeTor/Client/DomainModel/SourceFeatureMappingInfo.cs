using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Instances can be serialized, so renaming or retyping a member changes the serialized form.
    /// </summary>
    [Serializable]
    public class SourceFeatureMappingInfo
    {
        /// <summary>
        /// Only this class or a subclass can assign Id. All members are virtual so a subclass can
        /// override them.
        /// </summary>
        public virtual long Id { get; protected set; }

        /// <summary>
        /// The Source that maps to a particular feature
        /// </summary>
        public virtual string Source { get; set; }

        /// <summary>
        /// The feature that is mapped with a particular Source
        /// </summary>
        public virtual string Feature { get; set; }

        /// <summary>
        /// Source with the highest priority maps to a particular feature
        /// </summary>
        public virtual long Priority { get; set; }

        /// <summary>
        /// Determines whether ShowUI is enabled or disabled for a particular source
        /// </summary>
        public virtual string ShowUI { get; set; }

        /// <summary>
        /// Preference refers to the way Feature runs, if it runs in User or Silent Preference
        /// </summary>
        public virtual string Preference { get; set; }

        /// <summary>
        /// A public parameterless constructor is kept so the type can be created without arguments,
        /// as serializers and subclasses may need.
        /// </summary>
        public SourceFeatureMappingInfo()
        { }
    }
}
