// Stand-in for the host library FeatureGenerics: the view model base class and its parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;

namespace FeatureGenerics.ViewModel
{
    public enum ParameterStatus
    {
        Valid = 0,
        Error = 2
    }

    public abstract class Parameter
    {
        protected Parameter(string key, string name)
        {
            this.Name = name;
        }

        public event EventHandler ValueChanged;

        public string Name { get; }

        public string Unit { get; set; }

        public ParameterStatus Status { get; set; }

        public string StatusMessage { get; set; }

        /// <summary>
        /// Marks the parameter as an error when its value lies outside its range.
        /// </summary>
        public abstract void Validate();

        internal abstract void CopyFrom(Parameter other);

        internal abstract bool ValueEquals(Parameter other);

        protected void OnValueChanged()
        {
            this.ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Parameter<T> : Parameter
    {
        private T value;

        public Parameter(string key, string name)
            : base(key, name)
        {
        }

        public T Min { get; set; }

        public T Max { get; set; }

        public T Value
        {
            get
            {
                return this.value;
            }

            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }

                this.value = value;
                this.OnValueChanged();
            }
        }

        public override void Validate()
        {
            Comparer<T> comparer = Comparer<T>.Default;
            bool outside = comparer.Compare(this.Value, this.Min) < 0 || comparer.Compare(this.Value, this.Max) > 0;
            this.Status = outside ? ParameterStatus.Error : ParameterStatus.Valid;
            this.StatusMessage = outside
                ? string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, this.Name, this.Min + ".." + this.Max)
                : null;
        }

        internal override void CopyFrom(Parameter other)
        {
            Parameter<T> parameter = (Parameter<T>)other;
            this.Min = parameter.Min;
            this.Max = parameter.Max;
            this.Value = parameter.Value;
        }

        internal override bool ValueEquals(Parameter other)
        {
            return EqualityComparer<T>.Default.Equals(this.Value, ((Parameter<T>)other).Value);
        }
    }

    public abstract class FeatureViewModel : ICloneable
    {
        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            this.FeatureId = featureId;
            this.ReadableName = readableName;
            this.FeatureVersion = featureVersion;
            this.FeatureIdExtension = featureIdExtension;
            this.Parameters = new Dictionary<string, Parameter>();
        }

        /// <summary>
        /// Raised when the model changes; true when a single parameter's value changed.
        /// </summary>
        public event EventHandler<bool> ViewModelChanged;

        public string FeatureId { get; }

        public string ReadableName { get; }

        public int FeatureVersion { get; }

        public int? FeatureIdExtension { get; }

        public Dictionary<string, Parameter> Parameters { get; protected set; }

        public bool HasEnabled { get; set; }

        public bool FeatureEnabled { get; set; }

        public ViewModelValidator.ValidateModel ValidateModelDelegate { get; set; }

        public ViewModelValidator.CorrectModel CorrectModelDelegate { get; set; }

        public bool IsValid
        {
            get
            {
                this.Validate();
                return this.Parameters.Values.All(parameter => parameter.Status != ParameterStatus.Error);
            }
        }

        /// <summary>
        /// Clears each parameter's status, then runs the model's validator, which marks what is wrong.
        /// </summary>
        public void Validate()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.Status = ParameterStatus.Valid;
                parameter.StatusMessage = null;
            }

            this.ValidateModelDelegate?.Invoke(this);
        }

        public virtual void Copy(FeatureViewModel model)
        {
            this.HasEnabled = model.HasEnabled;
            this.FeatureEnabled = model.FeatureEnabled;
            foreach (KeyValuePair<string, Parameter> parameter in model.Parameters)
            {
                this.Parameters[parameter.Key].CopyFrom(parameter.Value);
            }
        }

        public abstract object Clone();

        public abstract void InitializeParameterDictionary();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (compareEnable && this.HasEnabled && this.FeatureEnabled != other.FeatureEnabled)
            {
                return false;
            }

            return !compareConfiguration
                || this.Parameters.All(parameter => parameter.Value.ValueEquals(other.Parameters[parameter.Key]));
        }

        protected void InvokeViewModelChanged(bool parameterChanged)
        {
            this.ViewModelChanged?.Invoke(this, parameterChanged);
        }

        protected void SubscribeEvents()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.ValueChanged += this.OnParameterValueChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.ValueChanged -= this.OnParameterValueChanged;
            }
        }

        private void OnParameterValueChanged(object sender, EventArgs e)
        {
            this.InvokeViewModelChanged(true);
        }
    }
}
