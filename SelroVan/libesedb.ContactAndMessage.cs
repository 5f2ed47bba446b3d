/*
 * Turns a parsed mailbox message header into Aspose.Email MAPI objects, a contact or a message,
 * and holds two string and date helpers. CreateMapiContact copies fields one by one from the
 * header's contact record, then adds a body and any attachment files found on disk.
 * CreateMapiMessage first converts an EML file whose path comes from CreateEmlMsg. If that file
 * cannot be loaded, it builds the subject, sender, date and To/Cc/Bcc recipients from the header's
 * own strings and writes the cleaned recipient strings back into the header. Both routes then add
 * attachments read from disk, pick a body and set the message class. NormalizeMarkers runs a fixed
 * chain of replacements, and FindMinAndMaxDates reports the earliest and latest of a list of date
 * strings. Nearly every step swallows its own exceptions, so callers get partly filled objects
 * rather than errors.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Email;
using Aspose.Email.Mapi;
using dramezo;
using App.Resources;

namespace SelroVan
{
    public partial class libesedb
    {
        /// <summary>
        /// Builds a contact from the header's contact record. If the header's message data or that
        /// record is null, a blank MapiContact is returned. Each field is set inside its own try,
        /// so one bad value leaves the field unset and the rest are still copied. Order matters: a
        /// later field that writes the same property overwrites an earlier one.
        /// </summary>
        public MapiContact CreateMapiContact(MailBoxMessageHeader objheader)
        {
            // Created before any checks, so every path returns a non-null contact, including a
            // null messageInfo or a null contact record.
            MapiContact objcontact = new MapiContact();
            // The body and attachment steps sit inside this block too. A header whose messageInfo
            // is present but whose contact record is null therefore gets neither a body nor
            // attachments.
            if (objheader.messageInfo != null && objheader.messageInfo.contact != null)
            {
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.fullname))
                {
                    try
                    {
                        // Splitting on one space keeps empty entries, and they count toward the
                        // length. "Ann  Lee" with two spaces gives ["Ann", "", "Lee"], so the
                        // three-part branch sets GivenName "Ann", MiddleName "" and Surname "Lee".
                        string[] fullname = objheader.messageInfo.contact.fullname.Split(' ');
                        // Only the first three parts are used. "A B C D" gives GivenName "A",
                        // MiddleName "B" and Surname "C", and "D" is dropped.
                        if (fullname.Count() > 2)
                        {
                            objcontact.NameInfo.GivenName = fullname[0];
                            objcontact.NameInfo.MiddleName = fullname[1];
                            objcontact.NameInfo.Surname = fullname[2];
                        }
                        else if (fullname.Count() == 2)
                        {
                            objcontact.NameInfo.GivenName = fullname[0];
                            objcontact.NameInfo.Surname = fullname[1];
                        }
                        else
                        {
                            // A value with no space becomes one part and is stored whole as
                            // GivenName.
                            objcontact.NameInfo.GivenName = objheader.messageInfo.contact.fullname;
                        }
                        // DisplayName gets the unsplit full name. The display_as block just below
                        // replaces it when that field is present.
                        objcontact.NameInfo.DisplayName = objheader.messageInfo.contact.fullname;
                    }
                    catch { }
                }
                // Runs after the fullname block, so display_as wins over fullname for DisplayName
                // whenever both are non-empty.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.display_as))
                {
                    try
                    {
                        objcontact.NameInfo.DisplayName = objheader.messageInfo.contact.display_as;
                    }
                    catch { }
                }

                // Each e-mail slot is assigned straight from the record's string. Email1 has no
                // matching display-name step in this method, unlike Email2 and Email3.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.email1))
                {
                    try
                    {
                        objcontact.ElectronicAddresses.Email1 = objheader.messageInfo.contact.email1;
                    }
                    catch { }
                }

                // DateTime.Parse uses the current culture, so "03/04/2020" reads as 4 March under
                // en-US and as 3 April under en-GB. Text it cannot parse throws, the catch
                // swallows it and Birthday stays unset.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.birthday))
                {
                    try
                    {
                        objcontact.Events.Birthday = DateTime.Parse(objheader.messageInfo.contact.birthday);
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.anniversary))
                {
                    try
                    {
                        // Parsed under the same current-culture rules as the birthday. A failure
                        // leaves WeddingAnniversary unset without touching other fields.
                        objcontact.Events.WeddingAnniversary = DateTime.Parse(objheader.messageInfo.contact.anniversary);
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.email2))
                {
                    try
                    {
                        objcontact.ElectronicAddresses.Email2 = objheader.messageInfo.contact.email2;

                    }
                    catch { }
                }

                // This writes through the Email2 entry assigned in the block above, so it must
                // stay after that block.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.display_as2))
                {
                    try
                    {
                        objcontact.ElectronicAddresses.Email2.DisplayName = objheader.messageInfo.contact.display_as2;
                    }
                    catch { }
                }

                // The home address is filled by several blocks. The generic state, city and
                // country fields come first, and the home_address_* fields below overwrite them
                // when both are present.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_address))
                {
                    try
                    {
                        // The whole address string goes into Address. The street, city, state,
                        // postal code and country parts are set separately and are not derived
                        // from this string.
                        objcontact.PhysicalAddresses.HomeAddress.Address = objheader.messageInfo.contact.home_address;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.state))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.HomeAddress.StateOrProvince = objheader.messageInfo.contact.state;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.city))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.HomeAddress.City = objheader.messageInfo.contact.city;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.country))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.HomeAddress.Country = objheader.messageInfo.contact.country;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_address_street))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.HomeAddress.Street = objheader.messageInfo.contact.home_address_street;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_address_state))
                {
                    try
                    {
                        // Overwrites the StateOrProvince set from the generic state field when
                        // both are non-empty.
                        objcontact.PhysicalAddresses.HomeAddress.StateOrProvince = objheader.messageInfo.contact.home_address_state;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_address_city))
                {
                    try
                    {
                        // Overwrites the City set from the generic city field when both are
                        // non-empty.
                        objcontact.PhysicalAddresses.HomeAddress.City = objheader.messageInfo.contact.home_address_city;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_address_postal_code))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.HomeAddress.PostalCode = objheader.messageInfo.contact.home_address_postal_code;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_address_country))
                {
                    try
                    {
                        // Overwrites the Country set from the generic country field when both are
                        // non-empty.
                        objcontact.PhysicalAddresses.HomeAddress.Country = objheader.messageInfo.contact.home_address_country;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.job_title))
                {
                    try
                    {
                        objcontact.ProfessionalInfo.Title = objheader.messageInfo.contact.job_title;
                    }
                    catch { }
                }
                // Phone numbers are copied as given, with no format check or normalising.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.mobile_no))
                {
                    try
                    {
                        objcontact.Telephones.MobileTelephoneNumber = objheader.messageInfo.contact.mobile_no;
                    }
                    catch { }
                }

                // The work address parts are spread through the method: street, country and postal
                // code here, the full address, state and city further down. Each one is
                // independent, so their order has no effect.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_street))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.WorkAddress.Street = objheader.messageInfo.contact.business_street;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_country))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.WorkAddress.Country = objheader.messageInfo.contact.business_country;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_postal_code))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.WorkAddress.PostalCode = objheader.messageInfo.contact.business_postal_code;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_fax_number))
                {
                    try
                    {
                        // The business fax is stored under ElectronicAddresses, not Telephones,
                        // and the otherfaxno field further down is stored the same way.
                        objcontact.ElectronicAddresses.BusinessFax = objheader.messageInfo.contact.business_fax_number;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.home_phone))
                {
                    try
                    {
                        objcontact.Telephones.HomeTelephoneNumber = objheader.messageInfo.contact.home_phone;
                    }
                    catch { }
                }
                // Both the personal and the business homepage go to PersonalInfo. The business one
                // does not go to ProfessionalInfo.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.personal_homepage))
                {
                    try
                    {
                        objcontact.PersonalInfo.PersonalHomePage = objheader.messageInfo.contact.personal_homepage;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_homepage))
                {
                    try
                    {
                        objcontact.PersonalInfo.BusinessHomePage = objheader.messageInfo.contact.business_homepage;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.company_name))
                {
                    try
                    {
                        objcontact.ProfessionalInfo.CompanyName = objheader.messageInfo.contact.company_name;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_address))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.WorkAddress.Address = objheader.messageInfo.contact.business_address;
                    }
                    catch { }
                }
                // The explicit name parts run after the fullname split and override it part by
                // part. With fullname "Ann B Lee" and first_name "Anna", GivenName becomes "Anna"
                // while MiddleName "B" and Surname "Lee" stay. DisplayName keeps the unsplit full
                // name.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.first_name))
                {
                    try
                    {
                        objcontact.NameInfo.GivenName = objheader.messageInfo.contact.first_name;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.middle_name))
                {
                    try
                    {
                        objcontact.NameInfo.MiddleName = objheader.messageInfo.contact.middle_name;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.last_name))
                {
                    try
                    {
                        objcontact.NameInfo.Surname = objheader.messageInfo.contact.last_name;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_phone))
                {
                    try
                    {
                        objcontact.Telephones.BusinessTelephoneNumber = objheader.messageInfo.contact.business_phone;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_state))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.WorkAddress.StateOrProvince = objheader.messageInfo.contact.business_state;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_city))
                {
                    try
                    {
                        objcontact.PhysicalAddresses.WorkAddress.City = objheader.messageInfo.contact.business_city;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.initials))
                {
                    try
                    {
                        objcontact.NameInfo.Initials = objheader.messageInfo.contact.initials;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.business_phone2))
                {
                    try
                    {
                        objcontact.Telephones.Business2TelephoneNumber = objheader.messageInfo.contact.business_phone2;
                    }
                    catch { }
                }

                // Categories are split on single spaces, so "Work Family" becomes two categories.
                // A category name that contains a space is split into separate entries, and
                // doubled spaces add empty ones.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.categories))
                {
                    try
                    {
                        objcontact.Categories = objheader.messageInfo.contact.categories.Split(' ');
                    }
                    catch { }
                }

                // Both title_nick_name and nickname write Nickname. The later nickname block wins
                // when both are present.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.title_nick_name))
                {
                    try
                    {
                        objcontact.NameInfo.Nickname = objheader.messageInfo.contact.title_nick_name;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.office_location))
                {
                    try
                    {
                        objcontact.ProfessionalInfo.OfficeLocation = objheader.messageInfo.contact.office_location;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.nickname))
                {
                    try
                    {
                        objcontact.NameInfo.Nickname = objheader.messageInfo.contact.nickname;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.department))
                {
                    try
                    {
                        objcontact.ProfessionalInfo.DepartmentName = objheader.messageInfo.contact.department;
                    }
                    catch { }
                }
                // The suffix is stored as the name's Generation.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.suffix))
                {
                    try
                    {
                        objcontact.NameInfo.Generation = objheader.messageInfo.contact.suffix;
                    }
                    catch { }
                }
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.otherphoneno))
                {
                    try
                    {
                        objcontact.Telephones.OtherTelephoneNumber = objheader.messageInfo.contact.otherphoneno;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.profession))
                {
                    try
                    {
                        objcontact.ProfessionalInfo.Profession = objheader.messageInfo.contact.profession;
                    }
                    catch { }
                }

                // The record's other fax number is stored as PrimaryFax.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.otherfaxno))
                {
                    try
                    {
                        objcontact.ElectronicAddresses.PrimaryFax = objheader.messageInfo.contact.otherfaxno;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.homephone2))
                {
                    try
                    {
                        objcontact.Telephones.Home2TelephoneNumber = objheader.messageInfo.contact.homephone2;
                    }
                    catch { }
                }

                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.email3))
                {
                    try
                    {
                        objcontact.ElectronicAddresses.Email3 = objheader.messageInfo.contact.email3;
                    }
                    catch { }
                }
                // Must stay after the Email3 assignment above, because it writes through that
                // entry.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.displayas3))
                {
                    try
                    {
                        objcontact.ElectronicAddresses.Email3.DisplayName = objheader.messageInfo.contact.displayas3;
                    }
                    catch { }
                }
                // The contact's Subject is set only from the record's own subject field, never
                // from the message header's subject.
                if (!String.IsNullOrEmpty(objheader.messageInfo.contact.subject))
                {
                    try
                    {
                        objcontact.Subject = objheader.messageInfo.contact.subject;
                    }
                    catch { }

                }

                // A single outer try wraps both the body and the attachments. An exception from
                // SetBodyContent therefore also skips every attachment.
                try
                {
                    // Only one body is set, chosen in the order HTML, RTF, plain text.
                    // CreateMapiMessage uses the reverse order.
                    if (!string.IsNullOrEmpty(objheader.messageInfo.html_body))
                    {
                        objcontact.SetBodyContent(objheader.messageInfo.html_body, Aspose.Email.Mapi.BodyContentType.Html);
                    }
                    else if (!string.IsNullOrEmpty(objheader.messageInfo.rtf_body))
                    {
                        objcontact.SetBodyContent(objheader.messageInfo.rtf_body, Aspose.Email.Mapi.BodyContentType.Rtf);
                    }
                    else if (!string.IsNullOrEmpty(objheader.messageInfo.txt_body))
                    {
                        objcontact.SetBodyContent(objheader.messageInfo.txt_body, Aspose.Email.Mapi.BodyContentType.PlainText);
                    }

                    try
                    {
                        // The try wraps the whole loop, so a read error on one file drops that
                        // attachment and all those after it.
                        if ((objheader.messageInfo != null) && (objheader.messageInfo.message_attachments != null))
                        {
                            foreach (clsAttachment ai in objheader.messageInfo.message_attachments)
                            {
                                // File.Exists returns false for a null, empty or missing path, so
                                // such entries are skipped quietly instead of throwing.
                                if (System.IO.File.Exists(ai.attachment_filepath))
                                {
                                    // The whole file is read into memory and attached under
                                    // attachment_filename. The name is not checked for duplicates.
                                    byte[] attachmmentbytes = System.IO.File.ReadAllBytes(ai.attachment_filepath);
                                    objcontact.Attachments.Add(ai.attachment_filename, attachmmentbytes);
                                }
                            }
                        }
                    }
                    catch { }
                }
                catch { }

            }
            // On this path the contact may be blank, or only partly filled if some fields failed.
            // Callers get no sign of which.
            return objcontact;
        }

        /// <summary>
        /// Builds a message from the header. When messageInfo is null it returns a new empty
        /// MapiMessage with no subject, recipients, body or class. Otherwise it takes the EML
        /// conversion route or the header-field fallback, then adds attachments, a body and the
        /// message class on either route.
        /// </summary>
        public MapiMessage CreateMapiMessage(MailBoxMessageHeader objheader)
        {
            // The default object is kept when messageInfo is null or the EML conversion fails, so
            // the method never returns null.
            MapiMessage vmessage = new MapiMessage();
            // Whether this is still null after the load attempt decides which route is taken.
            MailMessage wmessage = null;
            if (objheader.messageInfo != null)
            {
                // This call sits outside every try in the method, so an exception from
                // CreateEmlMsg reaches the caller, unlike failures in later steps.
                string emlpath = CreateEmlMsg(objheader);
                try
                {
                    try
                    {
                        // Any load failure is swallowed and leaves wmessage null, which selects
                        // the fallback that builds the message from header fields.
                        wmessage = Aspose.Email.MailMessage.Load(emlpath);
                    }
                    catch { }
                    if (wmessage != null)
                    {
                        // The converted message replaces the default object. Its delivery and
                        // submit times are then both set to the loaded message's Date.
                        vmessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(wmessage);
                        vmessage.DeliveryTime = wmessage.Date;
                        vmessage.ClientSubmitTime = wmessage.Date;
                        // Disposed once its data and Date have been copied. Nothing below uses
                        // wmessage again.
                        wmessage.Dispose();
                    }
                    else
                    {
                        // From here on the message is built from the header's own strings.
                        vmessage.Subject = objheader.message_subject;
                        vmessage.SenderName = objheader.message_from;
                        // The sender name and the sent-representing name both take the raw
                        // message_from string. No sender address is set on this route.
                        vmessage.SentRepresentingName = objheader.message_from;
                        if (!String.IsNullOrEmpty(objheader.message_date))
                        {
                            try
                            {
                                // Parsed with the current culture. When parsing fails, both times
                                // keep their default value rather than a partial one.
                                DateTime vdt = DateTime.Parse(objheader.message_date);
                                vmessage.DeliveryTime = vdt;
                                vmessage.ClientSubmitTime = vdt;
                            }
                            catch
                            {
                            }
                        }

                        // When a parsed MIME header with a To list is present, it replaces the
                        // header's message_to, message_cc and message_bcc strings. These are
                        // fields on objheader, so the caller sees the changed values afterwards.
                        // Cc and Bcc are only refreshed from the MIME header when To is present.
                        if ((objheader.mimeheader != null) && (objheader.mimeheader.MainEntity.To != null))
                        {
                            if (objheader.mimeheader.MainEntity.To != null)
                            {
                                objheader.message_to = objheader.mimeheader.MainEntity.To.ToAddressListString();
                                // Every occurrence of the GetString617 value is removed from the
                                // list string before parsing. The same step runs for Cc and Bcc.
                                objheader.message_to = objheader.message_to.Replace(ResourceTable.GetString617(), ResourceTable.GetBlank());
                            }
                            if (objheader.mimeheader.MainEntity.Cc != null)
                            {
                                objheader.message_cc = objheader.mimeheader.MainEntity.Cc.ToAddressListString();
                                objheader.message_cc = objheader.message_cc.Replace(ResourceTable.GetString617(), ResourceTable.GetBlank());
                            }

                            if (objheader.mimeheader.MainEntity.Bcc != null)
                            {
                                objheader.message_bcc = objheader.mimeheader.MainEntity.Bcc.ToAddressListString();
                                objheader.message_bcc = objheader.message_bcc.Replace(ResourceTable.GetString617(), ResourceTable.GetBlank());
                            }
                        }




                        // To, Cc and Bcc each have their own try, so a failure in one list stops
                        // only the rest of that list.
                        try
                        {
                            if (!String.IsNullOrEmpty(objheader.message_to))
                            {
                                // Two substitutions turn the GetString566 and GetString567 values
                                // into the GetAddressOpen and GetAddressClose values. This is what
                                // the parsing below tests for, and it also mutates
                                // objheader.message_to.
                                objheader.message_to = objheader.message_to.Replace(ResourceTable.GetString566(), ResourceTable.GetAddressOpen());
                                objheader.message_to = objheader.message_to.Replace(ResourceTable.GetString567(), ResourceTable.GetAddressClose());

                                // Splitting on commas treats every comma as a separator. A display
                                // name that contains a comma becomes two items, each parsed on its
                                // own.
                                string[] toitems = objheader.message_to.Split(',');
                                foreach (var item in toitems)
                                {
                                    if (!String.IsNullOrEmpty(item))
                                    {
                                        string name = ResourceTable.GetBlank();
                                        string address = ResourceTable.GetBlank();

                                        // The check uses GetAddressOpen, but the split below uses
                                        // the '<' character. An item holding the marker but no '<'
                                        // splits into one part and falls through with blank name
                                        // and address.
                                        if (item.Contains(ResourceTable.GetAddressOpen()))
                                        {
                                            string[] tonitems = item.Split('<');
                                            // With only one part, name and address stay at their
                                            // GetBlank values. The recipient is still added with
                                            // those values below.
                                            if (tonitems.Count() > 1)
                                            {
                                                name = tonitems[0];
                                                address = tonitems[1];
                                                address = address.Replace(ResourceTable.GetAddressClose(), ResourceTable.GetBlank());
                                                // An item that starts with '<' leaves an empty name
                                                // part, so the address is used as the display name
                                                // too.
                                                if (String.IsNullOrEmpty(name))
                                                {
                                                    name = address;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            name = item;
                                            address = item;
                                        }


                                        // Recipients are added in list order. An exception from
                                        // Add leaves the remaining To items unadded, but Cc and
                                        // Bcc still run.
                                        vmessage.Recipients.Add(address, name, MapiRecipientType.MAPI_TO);
                                    }
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            // Cc uses the same marker substitution and parsing as To and adds
                            // MAPI_CC recipients. It also rewrites objheader.message_cc in place.
                            if (!String.IsNullOrEmpty(objheader.message_cc))
                            {
                                objheader.message_cc = objheader.message_cc.Replace(ResourceTable.GetString566(), ResourceTable.GetAddressOpen());
                                objheader.message_cc = objheader.message_cc.Replace(ResourceTable.GetString567(), ResourceTable.GetAddressClose());
                                string[] ccitems = objheader.message_cc.Split(',');
                                foreach (var item in ccitems)
                                {
                                    if (!String.IsNullOrEmpty(item))
                                    {
                                        string name = ResourceTable.GetBlank();
                                        string address = ResourceTable.GetBlank();

                                        if (item.Contains(ResourceTable.GetAddressOpen()))
                                        {
                                            string[] ccnitems = item.Split('<');
                                            if (ccnitems.Count() > 1)
                                            {
                                                name = ccnitems[0];
                                                address = ccnitems[1];
                                                address = address.Replace(ResourceTable.GetAddressClose(), ResourceTable.GetBlank());
                                                if (String.IsNullOrEmpty(name))
                                                {
                                                    name = address;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            name = item;
                                            address = item;
                                        }


                                        vmessage.Recipients.Add(address, name, MapiRecipientType.MAPI_CC);
                                    }
                                }
                            }
                        }
                        catch { }
                        try
                        {
                            // Bcc uses the same parsing once more, with MAPI_BCC, and rewrites
                            // objheader.message_bcc in place.
                            if (!String.IsNullOrEmpty(objheader.message_bcc))
                            {

                                objheader.message_bcc = objheader.message_bcc.Replace(ResourceTable.GetString566(), ResourceTable.GetAddressOpen());
                                objheader.message_bcc = objheader.message_bcc.Replace(ResourceTable.GetString567(), ResourceTable.GetAddressClose());
                                string[] bccitems = objheader.message_bcc.Split(',');
                                foreach (var item in bccitems)
                                {
                                    if (!String.IsNullOrEmpty(item))
                                    {
                                        string name = ResourceTable.GetBlank();
                                        string address = ResourceTable.GetBlank();

                                        if (item.Contains(ResourceTable.GetAddressOpen()))
                                        {
                                            string[] bccnitems = item.Split('<');
                                            if (bccnitems.Count() > 1)
                                            {
                                                name = bccnitems[0];
                                                address = bccnitems[1];
                                                address = address.Replace(ResourceTable.GetAddressClose(), ResourceTable.GetBlank());
                                                if (String.IsNullOrEmpty(name))
                                                {
                                                    name = address;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            name = item;
                                            address = item;
                                        }


                                        vmessage.Recipients.Add(address, name, MapiRecipientType.MAPI_BCC);
                                    }

                                }
                            }
                        }
                        catch { }
                    }
                }
                catch { }
                // Attachments are added on both routes. On the EML route they come on top of
                // whatever the conversion already produced. Missing paths are skipped, and a read
                // error ends the loop.
                try
                {
                    if ((objheader.messageInfo != null) && (objheader.messageInfo.message_attachments != null))
                    {
                        foreach (clsAttachment ai in objheader.messageInfo.message_attachments)
                        {
                            if (System.IO.File.Exists(ai.attachment_filepath))
                            {
                                byte[] attachmmentbytes = System.IO.File.ReadAllBytes(ai.attachment_filepath);
                                vmessage.Attachments.Add(ai.attachment_filename, attachmmentbytes);
                            }
                        }
                    }
                }
                catch
                {

                }

                // The body is set on both routes. On the EML route it replaces the converted body
                // whenever one of the three fields is non-empty. The order here is plain text
                // first, then RTF, then HTML, the reverse of the contact's order, and only one is
                // applied.
                try
                {
                    if (!string.IsNullOrEmpty(objheader.messageInfo.txt_body))
                    {
                        vmessage.Body = objheader.messageInfo.txt_body;
                    }
                    else if (!string.IsNullOrEmpty(objheader.messageInfo.rtf_body))
                    {
                        vmessage.BodyRtf = objheader.messageInfo.rtf_body;
                    }
                    else if (!string.IsNullOrEmpty(objheader.messageInfo.html_body))
                    {
                        vmessage.SetBodyContent(objheader.messageInfo.html_body, Aspose.Email.Mapi.BodyContentType.Html);
                    }
                }
                catch
                {

                }
                // The message class is set last on both routes, so it replaces whatever the
                // conversion set. A null messageInfo skips this, and the returned message keeps
                // its default class.
                vmessage.MessageClass = ResourceTable.GetString579();
            }
            // Returns the converted message, the fallback built from the header, or the default
            // empty message. Partial failures are not reported.
            return vmessage;
        }

        #region replace text
        /// <summary>
        /// Applies a fixed, ordered chain of Replace calls. Nearly every search string maps to the
        /// GetString619 value, and one maps to GetMarkerReplacement. Each call works on the output
        /// of the one before, so reordering can change the result when a search string overlaps
        /// replacement text. The text is reassigned at every step, so any exception returns the
        /// text as replaced up to that point.
        /// </summary>
        private string NormalizeMarkers(string sourcetext)
        {
            try
            {


                // Some search strings appear more than once in the chain. A repeat only matches
                // text that came into being after the first pass over it.
                sourcetext = sourcetext.Replace(ResourceTable.GetString618(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString620(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString621(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString622(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString623(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString624(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString625(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString626(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString627(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString628(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString629(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString630(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString630(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString631(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString632(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString633(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString634(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString635(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString636(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString637(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString638(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString639(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString632(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString640(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString641(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString642(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString643(), ResourceTable.GetString619());

                sourcetext = sourcetext.Replace(ResourceTable.GetString644(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString645(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString645(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString646(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString647(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString648(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString649(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString650(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString651(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString652(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString653(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString654(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString655(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString656(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString657(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString658(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString635(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString659(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString619(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString660(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString661(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString662(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString663(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString664(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString665(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString666(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString667(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString668(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString669(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString670(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString671(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString672(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString673(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString626(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString674(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString622(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString675(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString676(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString677(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString678(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString623(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString679(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString628(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString680(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString681(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString682(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString624(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString683(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString671(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString672(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString673(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString626(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString674(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString684(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString685(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString686(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString636(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString627(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString671(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString687(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString688(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString689(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString634(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString634(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString690(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString691(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString631(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString621(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString637(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString625(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString633(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString692(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString630(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString693(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString620(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString625(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString622(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString666(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString694(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString695(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString696(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString697(), ResourceTable.GetString619());
                // This is the only search string mapped to something other than GetString619.
                // Every replacement after it also runs over any GetMarkerReplacement text inserted
                // here.
                sourcetext = sourcetext.Replace(ResourceTable.GetString442(), ResourceTable.GetMarkerReplacement());
                sourcetext = sourcetext.Replace(ResourceTable.GetString698(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString699(), ResourceTable.GetString619());
                sourcetext = sourcetext.Replace(ResourceTable.GetString700(), ResourceTable.GetString619());

                // Returns the fully replaced text when no step threw.
                return sourcetext;
            }
            catch
            {
                // Returns the partly replaced text. For a null input the first Replace throws, so
                // the result is null.
                return sourcetext;
            }
        }
        #endregion
        #region Find Min Max Date
        /// <summary>
        /// Parses each string with DateTime.Parse under the current culture and keeps the earliest
        /// and latest. Both are returned as strings in the current culture's default format. For
        /// ["2021-05-01", "2020-01-15"] minDate1 holds 15 January 2020 and maxDate1 holds 1 May
        /// 2021, each with a midnight time.
        /// </summary>
        public void FindMinAndMaxDates(IList<string> strDates, out string minDate1, out string maxDate1)
        {

            // The start values are set at opposite extremes, so the first parsed date replaces
            // both. An empty list leaves them, and the outputs are DateTime.MaxValue and
            // DateTime.MinValue as text. A null list throws in the foreach and gives the same
            // result through the catch.
            DateTime minimumDate = DateTime.MaxValue;
            DateTime maximumDate = DateTime.MinValue;
            try
            {
                // Each string goes through DateTime.Parse, so date-only strings get a midnight
                // time.
                foreach (string dateString in strDates)
                {
                    // Parse dateString to a DateTime object as required
                    DateTime date = DateTime.Parse(dateString);

                    // Compare with the minimum and maximum dates
                    if (date < minimumDate)
                        minimumDate = date;

                    // This is a separate if, not an else-if, so a single-element list sets both
                    // the minimum and the maximum to that one date.
                    if (date > maximumDate)
                        maximumDate = date;
                }

                // ToString() uses the current culture's general format with a time part, so the
                // output text is not the same as the input text.
                minDate1 = minimumDate.ToString();
                maxDate1 = maximumDate.ToString();
            }
            catch
            {
                // A string that cannot be parsed stops the loop, and only the dates before it
                // count. For ["2020-01-01", "bad", "2019-01-01"] both outputs are 1 January 2020,
                // because 2019 is never read. When the first entry fails, the start extremes are
                // returned.
                minDate1 = minimumDate.ToString();
                maxDate1 = maximumDate.ToString();
            }
        }
        #endregion
    }
}
