/*
 * Reads an identity card through the pteid library and maps its data onto a Citizen object. Read
 * blocks until findReader yields a nonzero handle and stores it in the shared handle field. It
 * then reopens the card through the context for each group of data: certificates first, then
 * identity fields, address and fiscal data. The private read helpers fetch the card by that stored
 * handle, so they only work after Read has set it. SetEventCard and StopEventCard start and stop
 * card event delivery on the same context.
 */
using System;
using System.Linq;
using System.Threading;
using pt.portugal.eid;
using TalriNex.Core;
using System.Diagnostics;
using TalriNex.Common;

namespace LeitorCC
{
    public class CCReaderAPI
    {
        /// <summary>
        /// Never reassigned after construction; Read copies its DocumentType into each result when
        /// that value is ID or Passport.
        /// </summary>
        private readonly Citizen citizen;
        private readonly PTEID_ReaderContext context;
        private readonly PTEID_ReaderSet readerSet;
        /// <summary>
        /// Card handle stored by Read's wait loop; zero means no reader found yet, and every helper
        /// opens the card under whichever handle was stored last.
        /// </summary>
        uint handle = 0;
        

        public CCReaderAPI()
        {
            citizen = new Citizen();
            context = new PTEID_ReaderContext();
            // The reader set comes from the library's shared instance rather than a new object.
            readerSet = PTEID_ReaderSet.instance();
        }

        #region [mtd] [Util]

        /// <summary>
        /// Strips line feeds, carriage returns and tabs so wrapped Base64 becomes one unbroken run,
        /// e.g. "QUJD\nREVG" becomes "QUJDREVG".
        /// </summary>
        private string cleanPhoto(string Base64Photo)
        {
            return Base64Photo.Replace("\n", "").Replace("\r", "").Replace("\t", "");
        }

        private void readAddress(Citizen citizen)
        {
            PTEID_EIDCard idCard = context.getEIDCard(handle);
            
            // Address is copied only when the card validates and its document version is exactly
            // "1.8" or "1.9"; any other version leaves the citizen untouched.
            if (idCard.getID().getValidationResult() == (int)PTEID_eIDMGCardValidityResult.PTEID_CARD_S_VALID && (idCard.getID().getDocumentVersion() == "1.8" || idCard.getID().getDocumentVersion() == "1.9"))
            {
                PTEID_Address address = idCard.getAddr();
               
                // Each field is set only when the card returns non-null, so a missing value keeps
                // whatever the Citizen already held.
                if (address.getCountryCode() != null)
                    citizen.AddressCountryCode = address.getCountryCode();
                if (address.getCountryCountry() != null)
                    citizen.AddressCountry = address.getCountryCountry();
                if (address.getMunicipalityCode() != null)
                    citizen.AddressMunicipalityCode = address.getMunicipalityCode();
                if (address.getMunicipalityMunicipality() != null)
                    citizen.AddressMunicipality = address.getMunicipalityMunicipality();
                if (address.getBuildingCode() != null)
                    citizen.AddressBuildingCode = address.getBuildingCode();
                if (address.getBuildingBuilding() != null)
                    citizen.AddressBuilding = address.getBuildingBuilding();
                if (address.getLocalityCode() != null)
                    citizen.AddressLocalityCode = address.getLocalityCode();
                if (address.getLocalityLocality() != null)
                    citizen.AddressLocality = address.getLocalityLocality();
                if (address.getDistrictDistrict() != null)
                    citizen.AddressDistrict = address.getDistrictDistrict();
                if (address.getCivilParish() != null)
                    citizen.AddressCivilParish = address.getCivilParish();
                if (address.getStreetName() != null)
                    citizen.AddressStreetName = address.getStreetName();
                if (address.getPostalCode().getCodigoAdicional() != null)
                    citizen.AddressPostalCodeAdicional = address.getPostalCode().getCodigoAdicional();
                if (address.getPostalCode().getCodigoPostal() != null)
                    citizen.AddressPostalCode = address.getPostalCode().getCodigoPostal();
                if (address.getPostalCode().getLocalidadeCodigoPostal() != null)
                    citizen.AddressPostalCodeLocality = address.getPostalCode().getLocalidadeCodigoPostal();
                if (address.getCode() != null)
                    citizen.AddressCode = address.getCode();
                if (address.getPlace() != null)
                    citizen.AddressPlace = address.getPlace();
                if (address.getPublish() != null)
                    citizen.AddressPublish = address.getPublish();
                if (address.getDoorNo() != null)
                    citizen.AddressDoorNo = address.getDoorNo();
                if (address.getFloor() != null)
                    citizen.AddressFloor= address.getFloor();
                if (address.getSide() != null)
                    citizen.AddressSide = address.getSide();
                if (address.getLocality() != null)
                    citizen.AddressAdressLocality = address.getLocality();
                if (address.getCountry() != null)
                    citizen.AddressCounty = address.getCountry();
               
            }
        }

        private void readPhoto(Citizen citizen)
        {
            PTEID_EIDCard idCard = context.getEIDCard(handle);

            if (idCard.getID().getValidationResult() == (int)PTEID_eIDMGCardValidityResult.PTEID_CARD_S_VALID && idCard.getID().getDocumentVersion() == "1.8")
            {
            }
        }

        private void readFiscalData(Citizen citizen)
        {
            PTEID_EIDCard idCard = context.getEIDCard(handle);
            // Same validity and version gate as readAddress; the holder's NIC becomes
            // FiscalNumber, and on any other version FiscalNumber keeps its previous value.
            if (idCard.getID().getValidationResult() == (int)PTEID_eIDMGCardValidityResult.PTEID_CARD_S_VALID && (idCard.getID().getDocumentVersion() == "1.8" || idCard.getID().getDocumentVersion() == "1.9"))
            {
                PTEID_CardHolder holder = idCard.getCardHolder();
                citizen.FiscalNumber = holder.getNIC();
            }
        }

        #endregion

        #region [mtd] [Main]

        /// <summary>
        /// Blocks until a card reader is found, then fills a fresh Citizen. The readAddress flag
        /// controls whether address data is read, while fiscal data is read on both paths that
        /// return. Library exceptions are rethrown as they are, and any other exception is wrapped
        /// in a new Exception that carries only its message.
        /// </summary>
        public Citizen Read(bool readAddress = true)
        {
            Citizen c = new Citizen();

                try
                {
                    // Wait for card
                    while ((handle = (uint)readerSet.findReader()) == 0)
                    {
                        // Polls every 200 ms with no timeout, so Read does not return while
                        // findReader keeps yielding zero.
                        Thread.Sleep(200);
                    }
                // Short pause after a reader is found, before the card is opened.
                Thread.Sleep(100);
                PTEID_EIDCard idCard = context.getEIDCard(handle);

                    PTEID_EIDCard eIdCard = context.getEIDCard(handle);
                    // Certificates are collected only from a card that validates; an invalid card
                    // still goes on to the identity fields below.
                    if (idCard.getID().getValidationResult() == (int)PTEID_eIDMGCardValidityResult.PTEID_CARD_S_VALID)
                    {
                        PTEID_Certificates certs = eIdCard.getCertificates();

                        for (int i = 0; i < certs.countAll(); i++)
                        {
                            // A failure on one certificate is caught and the loop moves to the
                            // next index, so Certificates may end up with fewer entries than
                            // countAll reports.
                            try
                            {
                                PTEID_Certificate cert = certs.getCert(i);

                                c.Certificates.Add(new Certificate()
                                {
                                    KeyAlgorithm = cert.getSubjectKeyAlgorithm(),
                                    PublicKey = cert.getRawData(),
                                    ExpirationDateString = cert.getValidity(),
                                    Label = cert.getLabel(),
                                });
                            }
                            catch
                            {

                            }

                        }
                    }


                    {
                        PTEID_EIDCard idCard1 = context.getEIDCard(handle);
                        // A valid version "1.8" card returns here with only address and fiscal
                        // data filled. The identity fields below are read only for other versions
                        // or for cards that do not validate.
                        if (idCard1.getID().getValidationResult() == (int)PTEID_eIDMGCardValidityResult.PTEID_CARD_S_VALID && idCard1.getID().getDocumentVersion() == "1.8")
                        {
                            if (readAddress)
                            {
                                this.readAddress(c);

                                this.readPhoto(c);
                            }
                            this.readFiscalData(c);
                            return c;
                        }

                        idCard = context.getEIDCard(handle);

                        c.DateOfBirthString = idCard.getID().getDateOfBirth();
                        c.NameString = idCard.getID().getGivenName();
                        c.SurnameString = idCard.getID().getSurname();
                        c.Nationality = idCard.getID().getNationality();
                        c.PlaceOfBirth = idCard.getID().getLocationOfBirth();
                        // Any gender other than "m" in either case maps to Female, so "F" and "X"
                        // both give Female.
                        c.Gender = (!idCard.getID().getGender().ToLower().Equals("m") ? TalriNex.Core.Enum.Gender.Female : TalriNex.Core.Enum.Gender.Male);
                        c.CardEmission = idCard.getID().getCardVersion();
                        c.DuplicateNumber = idCard.getID().getDuplicataNumber();
                        c.BirthCertificateRegisterNumber = idCard.getID().getNationalNumberOfBirthCertificate();
                        c.DocumentNumber = idCard.getID().getDocumentNumber();
                        c.ChipNumber = idCard.getID().getDocumentPAN();
                        c.IssueString = idCard.getID().getValidityBeginDate();
                        // Convert.ToDateTime parses with the current culture. SpecifyKind only
                        // labels the result as UTC without shifting its clock time, and the next
                        // step converts that value to the named Windows time zone.
                        c.IssueDate = DateTime.SpecifyKind(Convert.ToDateTime(c.IssueString), DateTimeKind.Utc);
                        c.IssueDateLocal = TimeZoneInfo.
                                        ConvertTimeBySystemTimeZoneId(c.IssueDate, "E. South America Standard Time");


                        c.ExpiryDateString = idCard.getID().getValidityEndDate();
                        c.Author = idCard.getID().getIssuingEntity();

                        // Versions "1.0" and "1.1" are stored as DocumentVersion 1; every other
                        // version string, including "1.8" and "1.9", becomes version 2.
                        if (new[] { "1.0", "1.1" }.Contains(idCard.getID().getDocumentVersion().ToString()))
                        {
                            c.OldDocumentNumber = (!string.IsNullOrWhiteSpace(idCard.getID().getDocumentNumber()) ? PTEID_ID.formatCardNumber(idCard.getID().getDocumentNumber()) : PTEID_ID.formatCardNumber(idCard.getID().getDocumentNumber()));
                            c.DocumentVersion = 1;
                            // FirstOrDefault keeps just the first element of each parent name, and
                            // Concat joins the two with no separator.
                            c.FiliationFather = string.Concat(idCard.getID().getGivenNameFather().FirstOrDefault(), idCard.getID().getSurnameFather().FirstOrDefault());
                            c.FiliationMother = string.Concat(idCard.getID().getGivenNameMother().FirstOrDefault(), idCard.getID().getSurnameMother().FirstOrDefault());
                        }
                        else
                        {
                            c.DocumentVersion = 2;
                            c.DateOfBirthGreek = idCard.getID().getDateOfBirthG();
                            c.DateOfBirthRuneFormat = idCard.getID().getDateOfBirthFormatted();
                            // Given name and surname are joined whole, with no space between them.
                            c.FiliationFather = string.Concat(idCard.getID().getGivenNameFather(), idCard.getID().getSurnameFather());
                            c.FiliationMother = string.Concat(idCard.getID().getGivenNameMother(), idCard.getID().getSurnameMother());
                        }

                        c.CardID = idCard.getIntegratedCircuitCardID().ToString();
                        c.AccidentalIndications = idCard.getID().getAccidentalIndications();
                        // readAddress applies its own version gate, so for versions other than
                        // "1.8" and "1.9" this call leaves the address fields empty.
                        if (readAddress)
                        {
                            this.readAddress(c);
                            this.readPhoto(c);
                        }

                        this.readFiscalData(c);

                        // DocumentType is copied from the citizen field only for ID or Passport;
                        // any other value leaves the result at its default.
                        if (citizen.DocumentType == TalriNex.Core.Enum.DocumentType.ID)
                        {
                            c.DocumentType = TalriNex.Core.Enum.DocumentType.ID;
                        }

                        else if (citizen.DocumentType == TalriNex.Core.Enum.DocumentType.Passport)
                        {
                            c.DocumentType = TalriNex.Core.Enum.DocumentType.Passport;
                        }

                        return c;
                    }
                }
                catch (PTEID_Exception pteid)
                {
                    Debug.WriteLine($"[CCReader.Read] Erro no processo de leitura!\n\nErro: {pteid.GetMessage()} ({pteid.GetError()})");
                    throw pteid;
                }
                catch (Exception e)
                {
                    // Only the message is kept; the inner exception and its stack trace are not
                    // attached to the new exception.
                    throw new Exception($"[CCReader.Read] Erro desconhecido!\n\nErro: {e.Message}");
                }
            
            
        }

        /// <summary>
        /// Hands the callback to the reader context, which keeps listening for card events until
        /// StopEventCard calls stopListeningEvents.
        /// </summary>
        public void SetEventCard(PTEID_SetEventDelegate PteidCardCallback)
        {
            context.startListeningEvents(PteidCardCallback);
        }

        public void StopEventCard()
        {
            context.stopListeningEvents();
        }

        #endregion
    }

}
