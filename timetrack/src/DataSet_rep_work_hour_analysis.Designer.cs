namespace time.track {
    public class HelpXMLAuxiliarTables {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLDepartmentsEdit {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLCostCentersEdit {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesDetails {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepEmployeesDetails {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepEmployeesSchedules {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesWorkHours {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesWorkHoursVh {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLEmplMonthWorkResume {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesExtraHours {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepEmployeesExtraHoursParam {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepEmplExtraHoursNightShift {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesVacacions {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesAbsences {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesAbsencesTypes {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }

    public class HelpXMLRepAllEmployeesAbsencesAllYear {
        
        private string ptText;
        
        private string enText;

        [System.Xml.Serialization.XmlAttribute("pt")]
        public string pt {
            get {
                return ptText;
            }
            set {
                ptText = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("en")]
        public string en {
            get {
                return enText;
            }
            set {
                enText = value;
            }
        }

    }
}
