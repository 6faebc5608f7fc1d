/*
 * Describes a toolbox object by name, authors, description, disclaimer, donator, URL and help
 * file, plus extra label/value pairs, and is serialized through a data contract with fixed member
 * names and order. Both constructors copy the values in and then run Validate; the copy
 * constructor instead stops early when given null. IsMainLabel tells whether a label names one of
 * the main fields, allowing trailing digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Toolbox.General.Objects
{
    [Serializable, DataContract(Name = "ToolboxObjectAbout", Namespace = "http://schemas.datacontract.org/2004/07/Toolbox.Declarations.Objects")]
    public sealed class ToolboxObjectAbout : ITbObjectAbout
    {
        /// <summary>
        /// These are static and writable, but _mainLabels copied their values at type
        /// initialization, so reassigning one later does not change IsMainLabel.
        /// </summary>
        public static string DescriptionStr = "Description";
        public static string DonatorStr = "Donator";
        public static string DisclaimerStr = "Disclaimer";
        public static string AuthorsStr = "Authors";
        public static string UrlStr = "URL";
        public static string NameStr = "Name";
        public static string VersionStr = "Version";

        /// <summary>
        /// VersionStr is left out, so Version is not treated as a main label.
        /// </summary>
        private static readonly HashSet<string> _mainLabels = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase)
            {DescriptionStr, DonatorStr, DisclaimerStr, AuthorsStr, UrlStr, NameStr};

        /// <summary>
        /// Written to all six main text fields when the copy constructor receives null.
        /// </summary>
        private const string NullProvided = "NULL provided";

        /// <summary>
        /// Null when no extra pairs were given; AdditionalInfo substitutes an empty list.
        /// </summary>
        [DataMember(Name = "_additional", Order = 0)]
        private readonly List<AboutTextPair> _additional;
        [DataMember(Name = "_authors", Order = 1)]
        private string _authors;
        [DataMember(Name = "_description", Order = 2)]
        private string _description;
        [DataMember(Name = "_disclaimer", Order = 3)]
        private string _disclaimer;
        [DataMember(Name = "_donator", Order = 4)]
        private string _donator;
        [DataMember(Name = "_name", Order = 5)]
        private string _name;
        [DataMember(Name = "_url", Order = 6)]
        private string _url;
        [DataMember(Name = "_helpFile", Order = 7)]
        private string _helpFile;

        public static ToolboxObjectAbout Empty()
        {
            return new ToolboxObjectAbout(String.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null);
        }

        public ToolboxObjectAbout(string description, string donator, string disclaimer, string authors, 
            string url, string name, string helpFile, IEnumerable<AboutTextPair> additionalInfo = null)
        {
            Description = description;
            Donator = donator;
            Disclaimer = disclaimer;
            Authors = authors;
            Url = url;
            Name = name;
            HelpFile = helpFile;
            // An empty sequence leaves _additional null, the same state as passing null.
            if (additionalInfo != null)
            {
                var arr = additionalInfo as AboutTextPair[] ?? additionalInfo.ToArray();
                if (arr.Any())
                {
                    _additional = new List<AboutTextPair>(arr);
                }
            }

            Validate();
        }

        public ToolboxObjectAbout(ITbObjectAbout objectAbout)
        {
            // Returns early: HelpFile stays null, no pairs are kept and Validate is not run.
            if (objectAbout == null)
            {
                Description = Donator = Disclaimer = Authors = Url = Name = NullProvided;
                return;
            }

            Description = objectAbout.Description;
            Donator = objectAbout.Donator;
            Disclaimer = objectAbout.Disclaimer;
            Authors = objectAbout.Authors;
            Url = objectAbout.Url;
            var info = objectAbout.AdditionalInfo;
            Name = objectAbout.Name;
            HelpFile = objectAbout.HelpFile;
            // ToList copies the pairs into a new list owned by this object.
            if (info.Any())
            {
                _additional = info.ToList();
            }

            Validate();
        }

        /// <summary>
        /// Checks only non-blank values: HelpFile must be an existing file or parse as an absolute
        /// URI, and each line of Url must be a well-formed relative or absolute URI.
        /// </summary>
        private void Validate()
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(HelpFile))
                {
                    if (!global::System.IO.File.Exists(HelpFile))
                    {
                        if (Uri.TryCreate(HelpFile, UriKind.Absolute, out var uri))
                        {
                            if (uri == null)
                            {
                                throw new ArgumentException("Invalid \"HelpFile\" " + Name);
                            }
                        }
                        else
                        {
                            throw new ArgumentException("Invalid \"HelpFile\" " + Name);
                        }
                    }
                }

                if (!String.IsNullOrWhiteSpace(Url))
                {
                    // Url may hold several entries on separate lines; splitting on CR and LF with
                    // empty entries removed turns a\r\nb into two items.
                    var urls = Url.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (var item in urls)
                    {
                        if (!Uri.IsWellFormedUriString(item, UriKind.RelativeOrAbsolute))
                        {
                            throw new ArgumentException("Invalid \"Url\" " + Name);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        public string Donator
        {
            get => _donator;
            set => _donator = value;
        }

        public string Disclaimer
        {
            get => _disclaimer;
            set => _disclaimer = value;
        }

        /// <summary>
        /// Authors, Name and HelpFile can only be set by the constructors, while Description,
        /// Donator, Disclaimer and Url stay writable.
        /// </summary>
        public string Authors
        {
            get => _authors;
            private set => _authors = value;
        }

        public string Url
        {
            get => _url;
            set => _url = value;
        }

        public string Name
        {
            get => _name;
            private set => _name = value;
        }

        public string HelpFile
        {
            get => _helpFile;
            private set => _helpFile = value;
        }

        public IReadOnlyList<AboutTextPair> AdditionalInfo
        {
            get
            {
                // Never null; when no pairs were stored, each call returns a new empty list.
                return _additional ?? new List<AboutTextPair>();
            }
        }

        public static ToolboxObjectAbout NotImplemented(object obj)
        {
            // Describes obj by its full type name; URL and help file are null, so Validate skips
            // both checks.
            return new ToolboxObjectAbout(obj.GetType().FullName, "Not Implemented", "Not Implemented", "Not Implemented", null, "Not Implemented", null);
        }

        /// <summary>
        /// Ignoring case, checks the label, then removes one trailing digit at a time and checks
        /// again: authors12 fails, authors1 fails, and authors matches. It stops at the first
        /// non-digit last character, and the empty string gives false.
        /// </summary>
        public static bool IsMainLabel(string label)
        {
            while (label != string.Empty)
            {
                if (_mainLabels.Contains(label))
                {
                    return true;
                }

                if (char.IsDigit(label[label.Length - 1]))
                {
                    label = label.Remove(label.Length - 1, 1);
                    if (_mainLabels.Contains(label))
                    {
                        return true;
                    }
                }
                else
                {
                    break;
                }
            }

            return false;
        }
    }
}
