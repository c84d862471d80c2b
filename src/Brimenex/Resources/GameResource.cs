/*
 * Models one server-defined resource: a name and version, a list of traits, a per-trait context
 * map, free-form metadata and three timestamps. Traits and context are linked, because adding a
 * context entry also adds a trait of the same name when none exists, so every context key can be
 * found through HasTrait. All trait queries compare by name only. GetSerializationData flattens
 * the resource into a dictionary whose nested ISerializable parts JsonSerializer expands
 * recursively.
 */
using System;
using ValleRia;
using System.Collections.Generic;
using ValleRia.Collections;
using ValleRia.Utils.Date;
using ValleRia.Serialization;

/**
 * A GameResource has:
 * 1. name: e.g., "user"
 * 2. traits (1..*): e.g., "currency", "descriptive"
 * 		-	A trait adds "meaning" to a resource.
 * 		-	A resource can have many traits.
 * 		-	Each trait has a name.
 * 		-	Trait names are not required to be unique. A resource may have multiple traits with the same name.
 * 3. context (1..1): e.g., { "currency_type": "point" }
 * 		-	Each game resource can have one TraitContextInfo child per trait.
 * 4. metadata: (0..*): { "transaction_fee": 0.15 }
 * 		-	Metadata are random values in key/value pairs
 **/
namespace Brimenex.Resources{
    public class GameResource: IResource, ISerializable{
        private string m_name;
        private int m_version;

        /// <summary>
        /// Trait names may repeat in this list; only ResourceContext is keyed uniquely by trait
        /// name.
        /// </summary>
        private List<ResourceTrait> m_traits;
        private ResourceContext m_context;
        private ResourceMetaCollection m_metadata;

        private DateTime m_dateCreated;
        private DateTime m_dateModified;
        private DateTime m_dateAvailable;

        /// <summary>
        /// Stores the given list, context and metadata objects as they are, so the caller and this
        /// resource share them and later edits on either side show in both.
        /// </summary>
        public GameResource(string _name, int _version, List<ResourceTrait> _traits, ResourceContext _context, ResourceMetaCollection _metadata, DateTime _dateCreated, DateTime _dateModified, DateTime _dateAvailable){
            m_name = _name;
            m_version = _version;


            m_traits = _traits;
            m_context = _context;
            m_metadata = _metadata;

            m_dateCreated = _dateCreated;
            m_dateModified = _dateModified;
            m_dateAvailable = _dateAvailable;
        }
        /// <summary>
        /// Starts with empty traits, context and metadata, and all three dates at DateTime.MinValue
        /// (what new DateTime() gives) until the setters assign real ones.
        /// </summary>
        public GameResource(string _name, int _version){
            m_name = _name;
            m_version = _version;

            m_traits = new List<ResourceTrait>();
            m_context = new ResourceContext();
            m_metadata = new ResourceMetaCollection();

            m_dateCreated = m_dateModified = m_dateAvailable = new DateTime();
        }

        /// <summary>
        /// There is no duplicate check: adding "currency" twice keeps two entries, and HasTrait
        /// answers true either way.
        /// </summary>
        public virtual void AddTrait(ResourceTrait _trait){
            m_traits.Add(_trait);
        }

        /// <summary>
        /// The context is stored first, keyed by its trait name, and ResourceContext.addChild uses
        /// Dictionary.Add, so a second context for the same trait name throws ArgumentException
        /// before any trait is added. The trait is then added only if absent.
        /// </summary>
        public virtual void AddContext(AbstractResourceContextInfo _contextInfo){
            m_context.addChild(_contextInfo);

            if(!HasTrait(_contextInfo.Trait.Name)){
                AddTrait(new ResourceTrait(_contextInfo.Trait.Name));
            }
        }

        /// <summary>
        /// Dictionary.Add sits underneath, so reusing an id throws instead of replacing the value.
        /// </summary>
        public virtual void AddMetaDataInfo(string _id, object _metaInfo){
            m_metadata.AddObject(_id, _metaInfo);
        }

        public virtual string Name{
            get{
                return m_name;
            }
        }
        public virtual int Version{
            get{
                return m_version;
            }
        }

        public virtual DateTime DateModified{
            get{
                return m_dateModified;
            }
            set{
                m_dateModified = value;
            }
        }
        public virtual DateTime DateCreated{
            get{
                return m_dateCreated;
            }
            set{
                m_dateCreated = value;
            }
        }
        public virtual DateTime DateAvailable{
            get{
                return m_dateAvailable;
            }
            set{
                m_dateAvailable = value;
            }
        }

        public virtual ResourceContext GetContextFull(){
            return m_context;
        }
        public virtual AbstractResourceContextInfo GetContext(string _trait){
            return m_context.GetTraitInfo(_trait);
        }
        /// <summary>
        /// The as-cast yields null both when the trait has no context and when the stored info is
        /// not a T.
        /// </summary>
        public virtual T GetContext<T>(string _trait) where T:AbstractResourceContextInfo{
            return m_context.GetTraitInfo(_trait) as T;
        }
        public virtual bool HasContext(string _trait){
            return !(m_context.GetTraitInfo(_trait) == null);
        }

        /// <summary>
        /// Builds a fresh list of copied traits on each read, so renaming a returned trait through
        /// its Name setter, or editing the list, leaves this resource unchanged.
        /// </summary>
        public virtual List<ResourceTrait> AllTraits{
            get {
                List<ResourceTrait> newTraitList = new List<ResourceTrait>();
                foreach(ResourceTrait trait in m_traits){
                    newTraitList.Add(new ResourceTrait(trait));
                }
                return newTraitList;
            }
        }

        /// <summary>
        /// This is a linear scan with ordinal string equality, so it is case-sensitive: "Currency"
        /// does not match "currency".
        /// </summary>
        public virtual bool HasTrait(string _name){
            foreach(ResourceTrait trait in m_traits){
                if(trait.Name == _name){
                    return true;
                }
            }
            return false;
        }
        public virtual bool HasTrait(ResourceTrait _trait){
            return HasTrait(_trait.Name);
        }

        /// <summary>
        /// Returns true for an empty sequence, since no name fails the check.
        /// </summary>
        public virtual bool HasAllTraits(IEnumerable<string> _traits){
            foreach(string traitName in _traits){
                if(!HasTrait(traitName)){
                    return false;
                }
            }
            return true;
        }
        public virtual bool HasAllTraits(IEnumerable<ResourceTrait> _traits){
            foreach(ResourceTrait trait in _traits){
                if(!HasTrait(trait)){
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false for an empty sequence and stops at the first match.
        /// </summary>
        public virtual bool HasAnyOfTraits(IEnumerable<string> _traits){
            foreach(string traitName in _traits){
                if(HasTrait(traitName)){
                    return true;
                }
            }
            return false;
        }
        public virtual bool HasAnyOfTraits(IEnumerable<ResourceTrait> _traits){
            foreach(ResourceTrait trait in _traits){
                if(HasTrait(trait)){
                    return true;
                }
            }
            return false;
        }

        public virtual bool HasSameNameAs(IResource _resource) {
            return Name == _resource.Name;
        }

        /// <summary>
        /// Returns null both for a missing id and for an id stored with a null value; HasMeta tells
        /// them apart.
        /// </summary>
        public virtual object GetMeta(string _metaID){
            return m_metadata.GetObject(_metaID);
        }
        public virtual bool HasMeta(string _metaID){
            return m_metadata.HasObject(_metaID);
        }

        /// <summary>
        /// Dates go through DateUtils as Unix timestamps, and traits go in as the copied list from
        /// AllTraits. Context and metadata go in as their own ISerializable objects, left for the
        /// serializer to expand. The keys match the kServerResponse_Resources* names in
        /// ServerCommConsts.
        /// </summary>
        public SerializationData GetSerializationData(){
            return new SerializationData(new Dictionary<string, object>(){
                { "created", DateUtils.GetUNIXTimestamp(DateCreated) },
                { "available", DateUtils.GetUNIXTimestamp(DateAvailable) },
				{ "modified", DateUtils.GetUNIXTimestamp(DateModified) },
				{ "name", Name },
                { "version", Version },
                { "traits", AllTraits },
                { "context", m_context },
                { "metadata", m_metadata }
			});
        }

        public override string ToString () {
            return string.Format ("[GameResource: Name={0}, Version={1}, AllTraits={2}]", Name, Version, AllTraits.Dump(null));
        }
    }

}
