/*
 * Parses IOS version strings out of text containing "Version x.y(z)..." into separate string parts
 * and rebuilds the same layout in ToString. Parse returns an instance with all parts empty when
 * nothing matches, which IsEmpty detects. The train properties classify the release train by its
 * letters.
 */
using System;
using System.Text.RegularExpressions;

namespace NetFlowConfigurator.Data
{
    /// <summary>
    /// Describes IOS version on network device in the following format: Major.Maintenance(Individual[.]Build)TrainNumber
    /// i.e. "12.2(33)SRA" or "15.0(1)M4"
    /// </summary>
    public class IOSVersion
    {
        public IOSVersion()
        {
        }
        /// <summary>
        /// The text must contain the word Version, in any case, followed by the version, and the
        /// matched parts are copied by group name. Example: "Version 15.0(1)M4" gives Major 15,
        /// Maintenance 0, Individual 1, Build empty, Train M and NumberedVersion 4. No match gives
        /// an empty instance rather than null, and a null input makes Regex.Match throw.
        /// </summary>
        public static IOSVersion Parse(string inputString)
        {
            var match = IosRegex.Match(inputString);
            if (match.Success)
            {
                return new IOSVersion
                {
                    MajorRelease = match.Groups[MajorGroup].Value,
                    MaintenanceRelease = match.Groups[MaintenanceGroup].Value,
                    IndividualRelease = match.Groups[IndividualGroup].Value,
                    BuildNumber = match.Groups[BuildGroup].Value,
                    Train = match.Groups[TrainGroup].Value,
                    NumberedVersionIdentifier = match.Groups[NumberedVersionGroup].Value,
                    _period = match.Groups[PeriodGroup].Value
                };
            }

            return new IOSVersion();
        }
        /// <summary>
        /// The dot between Individual and Build is written back only when the parsed text had one,
        /// so "12.2(33)SRA" formats back to the same text. An instance built through the setters
        /// has no period.
        /// </summary>
        public override string ToString()
        {
            if (HasPeriod)
            {
                return string.Format("{0}.{1}({2}.{3}){4}{5}", _major, _maintenance, _individual, _buildNumber,
                             _train, _numberedVersionIdentifier);
            }
            return string.Format("{0}.{1}({2}{3}){4}{5}", _major, _maintenance, _individual, _buildNumber, _train,
                         _numberedVersionIdentifier);
        }

        #region Public Properties

        /// <summary>
        /// True when the train is exactly "T" (case-sensitive), and also when no train is set.
        /// </summary>
        public bool IsTrainT
        {
            get
            {
                bool result;

                if (string.IsNullOrEmpty(_train))
                    result = true;
                else
                    result = _train.Equals("T");

                return result;
            }
        }

        /// <summary>
        /// IsTrainS and IsTrainE test only the first letter, so "SRA" counts as S; an empty train
        /// is neither.
        /// </summary>
        public bool IsTrainS
        {
            get
            {
                bool result;

                if(String.IsNullOrEmpty(_train))
                    result = false;
                else
                    result = (_train[0] == 'S');

                return result;
            }
        }

        public bool IsTrainE
        {
            get
            {
                bool result;

                if (String.IsNullOrEmpty(_train))
                    result = false;
                else
                    result = (_train[0] == 'E');

                return result;
            }
        }

        #endregion

        #region Private Properties

        private bool HasPeriod
        {
            get {
                return _period != null && _period.Length != 0;
            }
        }

        #endregion

        #region Properties

        public string MajorRelease
        {
            get { return _major; }
            set { _major = value; }
        }

        public string MaintenanceRelease
        {
            get { return _maintenance; }
            set { _maintenance = value; }
        }

        public string IndividualRelease
        {
            get { return _individual; }
            set { _individual = value; }
        }

        public string BuildNumber
        {
            get { return _buildNumber; }
            set { _buildNumber = value; }
        }

        public string NumberedVersionIdentifier
        {
            get { return _numberedVersionIdentifier; }
            set { _numberedVersionIdentifier = value; }
        }

        public string Train
        {
            get { return _train; }
            set { _train = value; }
        }

        /// <summary>
        /// True when every part except Train is empty, as for the result of a failed Parse.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(_major) &&
                       string.IsNullOrEmpty(_maintenance) &&
                       string.IsNullOrEmpty(_individual) &&
                       string.IsNullOrEmpty(_buildNumber) &&
                       string.IsNullOrEmpty(_numberedVersionIdentifier);
            }
        }

        #endregion

        #region Private Fields

        private static readonly string MajorGroup = @"Major";
        private static readonly string MaintenanceGroup = "Maintenance";
        private static readonly string IndividualGroup = "Individual";
        private static readonly string PeriodGroup = "Period";
        private static readonly string BuildGroup = "Build";
        private static readonly string TrainGroup = "Train";
        private static readonly string NumberedVersionGroup = "NumberedVersion";

        /// <summary>
        /// Maintenance is a single digit. Individual takes all leading digits, so Build gets only
        /// what follows them or the optional dot. Train takes word characters minus digits (.NET
        /// character class subtraction) and NumberedVersion takes the trailing digits, e.g.
        /// "12.4(24)T1" gives Individual 24, Train T and NumberedVersion 1.
        /// </summary>
        private static readonly Regex IosRegex = new Regex(@"(?:Version (?<Major>\d+)\.(?<Maintenance>\d)\((?<Individual>\d+)(?<Period>\.?)(?<Build>\w*)\)(?<Train>[\w-[0-9]]*)(?<NumberedVersion>\d*))+", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        #endregion
        public enum ComparisonOperator
        {
            GreaterThan,
            LessThan,
            Equal,
            Incompatible,
        }

        /// <summary>
        /// Parts start empty rather than null so ToString and IsEmpty work on an instance that
        /// never matched.
        /// </summary>
        private string _major = String.Empty;
        private string _maintenance = String.Empty;
        private string _individual = String.Empty;
        private string _period = String.Empty;
        private string _buildNumber = String.Empty;
        private string _train = String.Empty;
        private string _numberedVersionIdentifier = String.Empty;
    }
}
