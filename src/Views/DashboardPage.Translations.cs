/*
 * Copies a list of server-supplied translation entries into pairs of LanguageUtility members, one
 * English and one Arabic per key, as part of the DashboardPage partial class. MappedTranslation
 * walks the list in order and compares each entry's TranslationKey against a fixed set of string
 * literals. On a match it writes the entry's EnglishTranslation and ArabicTranslation into the
 * pair of members named after that literal. Keys that match no literal are skipped, and members
 * whose key never appears keep whatever value they already held. Three message keys have the
 * two-character sequence backslash-n turned into real line breaks before storing. Any exception
 * ends the pass early and is only written to the console, so values assigned before the failure
 * stay in place.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PellaVik.Models;
using PellaVik.RequestModels;
using PellaVik.ResponseModels;
using PellaVik.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PellaVik.Views
{
    public partial class DashboardPage : ContentPage
    {


        /// <summary>
        /// Reads TranslationKey, EnglishTranslation and ArabicTranslation from each entry and never
        /// changes the list itself. Its whole result is the set of writes to LanguageUtility.
        /// Calling it twice with the same list leaves the same values, and calling it with a
        /// shorter list overwrites only the keys that list contains. It returns nothing and
        /// rethrows nothing, so the caller cannot tell from the call whether every entry was
        /// applied.
        /// </summary>
        public void MappedTranslation(List<Translation> translations)
        {
            // The try surrounds the whole loop rather than each entry, so the first exception
            // abandons every entry after it. A null list throws as the foreach starts, is caught
            // below, and leaves every LanguageUtility member as it was.
            try
            {



                // Entries are applied in list order, and with duplicate keys the later entry wins.
                // For example, entries ("Ok", "OK", x) followed by ("Ok", "Okay", y) leave Ok_en
                // as "Okay". An empty list runs no iteration and changes nothing. A null element
                // throws when its TranslationKey is read, which stops the loop at that element.
                foreach (var translation in translations)
                {
                    // Each key has its own if, not an else-if, so every entry is compared against
                    // every literal below, even after one has matched. Matching uses string ==,
                    // which is ordinal and case-sensitive and needs the whole key to be equal.
                    // "email" or "Email " with a trailing space selects no branch. A null key
                    // compares unequal to every literal, so that entry is ignored without an
                    // exception.
                    if (translation.TranslationKey == "Email")
                    {
                        // The text is stored as received, including null. No fallback to the other
                        // language or to the member's earlier value is applied, so a null here
                        // replaces a text set by an earlier call.
                        LanguageUtility.Email_en = translation.EnglishTranslation;
                        // The Arabic member is written together with the English one. After a
                        // matching entry, both members of the pair come from that entry, even if
                        // only one of its two texts is filled in.
                        LanguageUtility.Email_ar = translation.ArabicTranslation;
                    }
                    // The branches share one shape: a key literal, then the members named by that
                    // literal with _en and _ar appended. Adding a key means adding a branch like
                    // this one and the matching pair of members on LanguageUtility. A key the
                    // server sends without a branch is skipped silently. Whole-key matching keeps
                    // "Password" apart from "NewPassword", "ConfirmPassword" and "ForgotPassword".
                    if (translation.TranslationKey == "Password")
                    {
                        LanguageUtility.Password_en = translation.EnglishTranslation;
                        LanguageUtility.Password_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "RememberMe")
                    {
                        LanguageUtility.RememberMe_en = translation.EnglishTranslation;
                        LanguageUtility.RememberMe_ar = translation.ArabicTranslation;
                    }
                    // The order of these if blocks does not decide any result, because an entry
                    // only enters the branch whose literal equals its key. What decides a member's
                    // final value is the order of the entries in the list.
                    if (translation.TranslationKey == "ForgotPassword")
                    {
                        LanguageUtility.ForgotPassword_en = translation.EnglishTranslation;
                        LanguageUtility.ForgotPassword_ar = translation.ArabicTranslation;
                    }
                    // "Login" and "Logout" further down are separate literals, and neither
                    // comparison is a prefix test. An entry keyed "Logout" therefore never writes
                    // Login_en or Login_ar.
                    if (translation.TranslationKey == "Login")
                    {
                        LanguageUtility.Login_en = translation.EnglishTranslation;
                        LanguageUtility.Login_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Username")
                    {
                        LanguageUtility.Username_en = translation.EnglishTranslation;
                        LanguageUtility.Username_ar = translation.ArabicTranslation;
                    }
                    // An entry keyed "RegisteredEmail" reaches only this branch, not the "Email"
                    // branch above, even though its key ends with that text. The == comparison
                    // needs both strings to be identical from first to last character.
                    if (translation.TranslationKey == "RegisteredEmail")
                    {
                        LanguageUtility.RegisteredEmail_en = translation.EnglishTranslation;
                        LanguageUtility.RegisteredEmail_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MobileNo")
                    {
                        LanguageUtility.MobileNo_en = translation.EnglishTranslation;
                        LanguageUtility.MobileNo_ar = translation.ArabicTranslation;
                    }
                    // "RegisteredMobileNo" and "MobileNo" are matched independently. Sending only
                    // one of them updates only its own pair, and the other pair keeps its previous
                    // values.
                    if (translation.TranslationKey == "RegisteredMobileNo")
                    {
                        LanguageUtility.RegisteredMobileNo_en = translation.EnglishTranslation;
                        LanguageUtility.RegisteredMobileNo_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Back")
                    {
                        // An empty English text is stored as an empty string, not treated as
                        // missing. It therefore replaces a non-empty value that an earlier call
                        // had stored in Back_en.
                        LanguageUtility.Back_en = translation.EnglishTranslation;
                        LanguageUtility.Back_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Recover")
                    {
                        LanguageUtility.Recover_en = translation.EnglishTranslation;
                        LanguageUtility.Recover_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NewPassword")
                    {
                        LanguageUtility.NewPassword_en = translation.EnglishTranslation;
                        LanguageUtility.NewPassword_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "ConfirmPassword")
                    {
                        LanguageUtility.ConfirmPassword_en = translation.EnglishTranslation;
                        LanguageUtility.ConfirmPassword_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Reset")
                    {
                        LanguageUtility.Reset_en = translation.EnglishTranslation;
                        LanguageUtility.Reset_ar = translation.ArabicTranslation;
                    }
                    // Texts here are stored without any newline conversion. If the server sends
                    // the two characters backslash and n inside this message, they stay as those
                    // two characters in PasswordResetSuccessfully_en and _ar.
                    if (translation.TranslationKey == "PasswordResetSuccessfully")
                    {
                        LanguageUtility.PasswordResetSuccessfully_en = translation.EnglishTranslation;
                        LanguageUtility.PasswordResetSuccessfully_ar = translation.ArabicTranslation;
                    }
                    // This key is also stored raw. Only the three confirmation and spot messages
                    // further down turn a backslash-n into a line break, so a multi-line text for
                    // this key has to arrive with real line-feed characters.
                    if (translation.TranslationKey == "PasswordAndConfirmPasswordNotSame")
                    {
                        LanguageUtility.PasswordAndConfirmPasswordNotSame_en = translation.EnglishTranslation;
                        LanguageUtility.PasswordAndConfirmPasswordNotSame_ar = translation.ArabicTranslation;
                    }
                    // The comparison is case-sensitive, so an entry keyed "OK" or "ok" matches no
                    // branch and leaves Ok_en and Ok_ar unchanged.
                    if (translation.TranslationKey == "Ok")
                    {
                        LanguageUtility.Ok_en = translation.EnglishTranslation;
                        LanguageUtility.Ok_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "InvalidUsernameOrPassword")
                    {
                        LanguageUtility.InvalidUsernameOrPassword_en = translation.EnglishTranslation;
                        LanguageUtility.InvalidUsernameOrPassword_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Dashboard")
                    {
                        LanguageUtility.Dashboard_en = translation.EnglishTranslation;
                        LanguageUtility.Dashboard_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "FitTracker")
                    {
                        LanguageUtility.FitTracker_en = translation.EnglishTranslation;
                        LanguageUtility.FitTracker_ar = translation.ArabicTranslation;
                    }
                    // Only an exact "Request" lands here. "MyRequest", "RequestPincode" and
                    // "CancellationRequest" each have their own branch and never touch Request_en
                    // or Request_ar.
                    if (translation.TranslationKey == "Request")
                    {
                        LanguageUtility.Request_en = translation.EnglishTranslation;
                        LanguageUtility.Request_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "ReferFriend")
                    {
                        LanguageUtility.ReferFriend_en = translation.EnglishTranslation;
                        LanguageUtility.ReferFriend_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MyProfile")
                    {
                        LanguageUtility.MyProfile_en = translation.EnglishTranslation;
                        LanguageUtility.MyProfile_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Hey")
                    {
                        LanguageUtility.Hey_en = translation.EnglishTranslation;
                        LanguageUtility.Hey_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "PersonalDetail")
                    {
                        LanguageUtility.PersonalDetail_en = translation.EnglishTranslation;
                        LanguageUtility.PersonalDetail_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "RequestPincode")
                    {
                        LanguageUtility.RequestPincode_en = translation.EnglishTranslation;
                        LanguageUtility.RequestPincode_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "CreditCardDetails")
                    {
                        LanguageUtility.CreditCardDetails_en = translation.EnglishTranslation;
                        LanguageUtility.CreditCardDetails_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MyCard")
                    {
                        LanguageUtility.MyCard_en = translation.EnglishTranslation;
                        LanguageUtility.MyCard_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Edit")
                    {
                        LanguageUtility.Edit_en = translation.EnglishTranslation;
                        LanguageUtility.Edit_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MembershipNumber")
                    {
                        LanguageUtility.MembershipNumber_en = translation.EnglishTranslation;
                        LanguageUtility.MembershipNumber_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Gender")
                    {
                        LanguageUtility.Gender_en = translation.EnglishTranslation;
                        LanguageUtility.Gender_ar = translation.ArabicTranslation;
                    }
                    // "EmailId" and "Email" fill separate pairs. An entry for one of them leaves
                    // the other pair as it was.
                    if (translation.TranslationKey == "EmailId")
                    {
                        LanguageUtility.EmailId_en = translation.EnglishTranslation;
                        LanguageUtility.EmailId_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "DateOfBirth")
                    {
                        LanguageUtility.DateOfBirth_en = translation.EnglishTranslation;
                        LanguageUtility.DateOfBirth_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Address")
                    {
                        LanguageUtility.Address_en = translation.EnglishTranslation;
                        LanguageUtility.Address_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Nationality")
                    {
                        LanguageUtility.Nationality_en = translation.EnglishTranslation;
                        LanguageUtility.Nationality_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "EditProfileDetail")
                    {
                        LanguageUtility.EditProfileDetail_en = translation.EnglishTranslation;
                        LanguageUtility.EditProfileDetail_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "FirstName")
                    {
                        LanguageUtility.FirstName_en = translation.EnglishTranslation;
                        LanguageUtility.FirstName_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "LastName")
                    {
                        LanguageUtility.LastName_en = translation.EnglishTranslation;
                        LanguageUtility.LastName_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NickName")
                    {
                        LanguageUtility.NickName_en = translation.EnglishTranslation;
                        LanguageUtility.NickName_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "CountryCode")
                    {
                        LanguageUtility.CountryCode_en = translation.EnglishTranslation;
                        LanguageUtility.CountryCode_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "AreaCode")
                    {
                        LanguageUtility.AreaCode_en = translation.EnglishTranslation;
                        LanguageUtility.AreaCode_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Update")
                    {
                        LanguageUtility.Update_en = translation.EnglishTranslation;
                        LanguageUtility.Update_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SendPin")
                    {
                        LanguageUtility.SendPin_en = translation.EnglishTranslation;
                        LanguageUtility.SendPin_ar = translation.ArabicTranslation;
                    }
                    // Exact matching means "Name" is written only by an entry keyed exactly
                    // "Name". Entries for "FirstName", "LastName", "NickName", "TrainerName",
                    // "NameOnCard" or "FriendsName" reach only their own branches.
                    if (translation.TranslationKey == "Name")
                    {
                        LanguageUtility.Name_en = translation.EnglishTranslation;
                        LanguageUtility.Name_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "CreditCardNumber")
                    {
                        LanguageUtility.CreditCardNumber_en = translation.EnglishTranslation;
                        LanguageUtility.CreditCardNumber_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "CardType")
                    {
                        LanguageUtility.CardType_en = translation.EnglishTranslation;
                        LanguageUtility.CardType_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Information")
                    {
                        LanguageUtility.Information_en = translation.EnglishTranslation;
                        LanguageUtility.Information_ar = translation.ArabicTranslation;
                    }
                    // The entire long key must match character for character, including the
                    // capital letter that starts each word. A shortened or differently cased key
                    // from the server is ignored.
                    if (translation.TranslationKey == "PleaseContactTheClubToChangeTheCardInformation")
                    {
                        LanguageUtility.PleaseContactTheClubToChangeTheCardInformation_en = translation.EnglishTranslation;
                        LanguageUtility.PleaseContactTheClubToChangeTheCardInformation_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MyHost")
                    {
                        LanguageUtility.MyHost_en = translation.EnglishTranslation;
                        LanguageUtility.MyHost_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "LastGymAccess")
                    {
                        LanguageUtility.LastGymAccess_en = translation.EnglishTranslation;
                        LanguageUtility.LastGymAccess_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MoreVisits")
                    {
                        LanguageUtility.MoreVisits_en = translation.EnglishTranslation;
                        LanguageUtility.MoreVisits_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "PersonalTrainingSession")
                    {
                        LanguageUtility.PersonalTrainingSession_en = translation.EnglishTranslation;
                        LanguageUtility.PersonalTrainingSession_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "PersonalTraining")
                    {
                        LanguageUtility.PersonalTraining_en = translation.EnglishTranslation;
                        LanguageUtility.PersonalTraining_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MyRequest")
                    {
                        LanguageUtility.MyRequest_en = translation.EnglishTranslation;
                        LanguageUtility.MyRequest_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Pending")
                    {
                        LanguageUtility.Pending_en = translation.EnglishTranslation;
                        LanguageUtility.Pending_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Actioned")
                    {
                        LanguageUtility.Actioned_en = translation.EnglishTranslation;
                        LanguageUtility.Actioned_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "TrainerName")
                    {
                        LanguageUtility.TrainerName_en = translation.EnglishTranslation;
                        LanguageUtility.TrainerName_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "WeightTracker")
                    {
                        LanguageUtility.WeightTracker_en = translation.EnglishTranslation;
                        LanguageUtility.WeightTracker_ar = translation.ArabicTranslation;
                    }
                    // "Kgs" is matched as a whole key. An entry keyed "WeightKgs",
                    // "CurrentweightKgs" or "TargetweightKgs" ends in the same letters but does
                    // not reach this branch.
                    if (translation.TranslationKey == "Kgs")
                    {
                        LanguageUtility.Kgs_en = translation.EnglishTranslation;
                        LanguageUtility.Kgs_ar = translation.ArabicTranslation;
                    }
                    // "TargetWeight" and "TargetweightKgs" below differ in both case and length,
                    // so they fill two unrelated pairs. Each needs its own entry in the list.
                    if (translation.TranslationKey == "TargetWeight")
                    {
                        LanguageUtility.TargetWeight_en = translation.EnglishTranslation;
                        LanguageUtility.TargetWeight_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "ToLose")
                    {
                        LanguageUtility.ToLose_en = translation.EnglishTranslation;
                        LanguageUtility.ToLose_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Settings")
                    {
                        LanguageUtility.Settings_en = translation.EnglishTranslation;
                        LanguageUtility.Settings_ar = translation.ArabicTranslation;
                    }
                    // An entry keyed "Logout" writes only this pair. The "Login" branch near the
                    // top is not affected.
                    if (translation.TranslationKey == "Logout")
                    {
                        LanguageUtility.Logout_en = translation.EnglishTranslation;
                        LanguageUtility.Logout_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "FriendsName")
                    {
                        LanguageUtility.FriendsName_en = translation.EnglishTranslation;
                        LanguageUtility.FriendsName_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "FriendsEmail")
                    {
                        LanguageUtility.FriendsEmail_en = translation.EnglishTranslation;
                        LanguageUtility.FriendsEmail_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "FriendsMobile")
                    {
                        LanguageUtility.FriendsMobile_en = translation.EnglishTranslation;
                        LanguageUtility.FriendsMobile_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Submit")
                    {
                        LanguageUtility.Submit_en = translation.EnglishTranslation;
                        LanguageUtility.Submit_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Referrals")
                    {
                        LanguageUtility.Referrals_en = translation.EnglishTranslation;
                        LanguageUtility.Referrals_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "DateReferred")
                    {
                        LanguageUtility.DateReferred_en = translation.EnglishTranslation;
                        LanguageUtility.DateReferred_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Joined")
                    {
                        LanguageUtility.Joined_en = translation.EnglishTranslation;
                        LanguageUtility.Joined_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SendFeedback")
                    {
                        LanguageUtility.SendFeedback_en = translation.EnglishTranslation;
                        LanguageUtility.SendFeedback_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectType")
                    {
                        LanguageUtility.SelectType_en = translation.EnglishTranslation;
                        LanguageUtility.SelectType_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Feedback")
                    {
                        LanguageUtility.Feedback_en = translation.EnglishTranslation;
                        LanguageUtility.Feedback_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Suggestion")
                    {
                        LanguageUtility.Suggestion_en = translation.EnglishTranslation;
                        LanguageUtility.Suggestion_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Complaint")
                    {
                        LanguageUtility.Complaint_en = translation.EnglishTranslation;
                        LanguageUtility.Complaint_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Subject")
                    {
                        LanguageUtility.Subject_en = translation.EnglishTranslation;
                        LanguageUtility.Subject_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Message")
                    {
                        LanguageUtility.Message_en = translation.EnglishTranslation;
                        LanguageUtility.Message_ar = translation.ArabicTranslation;
                    }
                    // "CancellationRequest" is unrelated to the "Request" and "MyRequest" pairs;
                    // each is filled only by an entry with its own exact key.
                    if (translation.TranslationKey == "CancellationRequest")
                    {
                        LanguageUtility.CancellationRequest_en = translation.EnglishTranslation;
                        LanguageUtility.CancellationRequest_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "FromDate")
                    {
                        LanguageUtility.FromDate_en = translation.EnglishTranslation;
                        LanguageUtility.FromDate_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Reason")
                    {
                        LanguageUtility.Reason_en = translation.EnglishTranslation;
                        LanguageUtility.Reason_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Other")
                    {
                        LanguageUtility.Other_en = translation.EnglishTranslation;
                        LanguageUtility.Other_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MovedHome")
                    {
                        LanguageUtility.MovedHome_en = translation.EnglishTranslation;
                        LanguageUtility.MovedHome_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MedicalReason")
                    {
                        LanguageUtility.MedicalReason_en = translation.EnglishTranslation;
                        LanguageUtility.MedicalReason_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NoTimeToTrain")
                    {
                        LanguageUtility.NoTimeToTrain_en = translation.EnglishTranslation;
                        LanguageUtility.NoTimeToTrain_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NotGettingResults")
                    {
                        LanguageUtility.NotGettingResults_en = translation.EnglishTranslation;
                        LanguageUtility.NotGettingResults_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NotHappyWithGymFacilities")
                    {
                        LanguageUtility.NotHappyWithGymFacilities_en = translation.EnglishTranslation;
                        LanguageUtility.NotHappyWithGymFacilities_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MoveJobLocation")
                    {
                        LanguageUtility.MoveJobLocation_en = translation.EnglishTranslation;
                        LanguageUtility.MoveJobLocation_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Remarks")
                    {
                        LanguageUtility.Remarks_en = translation.EnglishTranslation;
                        LanguageUtility.Remarks_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "GroupTraining")
                    {
                        LanguageUtility.GroupTraining_en = translation.EnglishTranslation;
                        LanguageUtility.GroupTraining_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "GXClass")
                    {
                        LanguageUtility.GXClass_en = translation.EnglishTranslation;
                        LanguageUtility.GXClass_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "InbodyTracker")
                    {
                        LanguageUtility.InbodyTracker_en = translation.EnglishTranslation;
                        LanguageUtility.InbodyTracker_ar = translation.ArabicTranslation;
                    }
                    // The literal has a lower-case z, so an entry keyed "MyZone" matches nothing
                    // and Myzone_en and Myzone_ar keep their earlier values.
                    if (translation.TranslationKey == "Myzone")
                    {
                        LanguageUtility.Myzone_en = translation.EnglishTranslation;
                        LanguageUtility.Myzone_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "GoalSettings")
                    {
                        LanguageUtility.GoalSettings_en = translation.EnglishTranslation;
                        LanguageUtility.GoalSettings_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MyGoal")
                    {
                        LanguageUtility.MyGoal_en = translation.EnglishTranslation;
                        LanguageUtility.MyGoal_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "TargetVisitsPerMonth")
                    {
                        LanguageUtility.TargetVisitsPerMonth_en = translation.EnglishTranslation;
                        LanguageUtility.TargetVisitsPerMonth_ar = translation.ArabicTranslation;
                    }
                    // The literal has a lower-case w after "Current". An entry keyed
                    // "CurrentWeightKgs" would fall through every branch without an error.
                    if (translation.TranslationKey == "CurrentweightKgs")
                    {
                        LanguageUtility.CurrentweightKgs_en = translation.EnglishTranslation;
                        LanguageUtility.CurrentweightKgs_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "TargetweightKgs")
                    {
                        LanguageUtility.TargetweightKgs_en = translation.EnglishTranslation;
                        LanguageUtility.TargetweightKgs_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BodyComposition")
                    {
                        LanguageUtility.BodyComposition_en = translation.EnglishTranslation;
                        LanguageUtility.BodyComposition_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "WeightKgs")
                    {
                        LanguageUtility.WeightKgs_en = translation.EnglishTranslation;
                        LanguageUtility.WeightKgs_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BodyFatMass")
                    {
                        LanguageUtility.BodyFatMass_en = translation.EnglishTranslation;
                        LanguageUtility.BodyFatMass_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BodyMassIndex")
                    {
                        LanguageUtility.BodyMassIndex_en = translation.EnglishTranslation;
                        LanguageUtility.BodyMassIndex_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "PercentageBodyFat")
                    {
                        LanguageUtility.PercentageBodyFat_en = translation.EnglishTranslation;
                        LanguageUtility.PercentageBodyFat_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "InbodyScore")
                    {
                        LanguageUtility.InbodyScore_en = translation.EnglishTranslation;
                        LanguageUtility.InbodyScore_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "WeightToLose")
                    {
                        LanguageUtility.WeightToLose_en = translation.EnglishTranslation;
                        LanguageUtility.WeightToLose_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "TestDate")
                    {
                        LanguageUtility.TestDate_en = translation.EnglishTranslation;
                        LanguageUtility.TestDate_ar = translation.ArabicTranslation;
                    }
                    // "BookGXClass", "GXClass", "BookClass" and "GXClassList" are four separate
                    // keys. A match on one never writes the members of the others.
                    if (translation.TranslationKey == "BookGXClass")
                    {
                        LanguageUtility.BookGXClass_en = translation.EnglishTranslation;
                        LanguageUtility.BookGXClass_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BookClass")
                    {
                        LanguageUtility.BookClass_en = translation.EnglishTranslation;
                        LanguageUtility.BookClass_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "PreviouslyBookedGXClass")
                    {
                        LanguageUtility.PreviouslyBookedGXClass_en = translation.EnglishTranslation;
                        LanguageUtility.PreviouslyBookedGXClass_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Slots")
                    {
                        LanguageUtility.Slots_en = translation.EnglishTranslation;
                        LanguageUtility.Slots_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectBookingDate")
                    {
                        LanguageUtility.SelectBookingDate_en = translation.EnglishTranslation;
                        LanguageUtility.SelectBookingDate_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "GXClassList")
                    {
                        LanguageUtility.GXClassList_en = translation.EnglishTranslation;
                        LanguageUtility.GXClassList_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectYourTrainer")
                    {
                        LanguageUtility.SelectYourTrainer_en = translation.EnglishTranslation;
                        LanguageUtility.SelectYourTrainer_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectTrainer")
                    {
                        LanguageUtility.SelectTrainer_en = translation.EnglishTranslation;
                        LanguageUtility.SelectTrainer_ar = translation.ArabicTranslation;
                    }
                    // This branch matches only the exact spelling "SelctGroupPT". Any other
                    // spelling of the key from the server reaches no branch, and SelctGroupPT_en
                    // and _ar stay unchanged.
                    if (translation.TranslationKey == "SelctGroupPT")
                    {
                        LanguageUtility.SelctGroupPT_en = translation.EnglishTranslation;
                        LanguageUtility.SelctGroupPT_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Buy")
                    {
                        LanguageUtility.Buy_en = translation.EnglishTranslation;
                        LanguageUtility.Buy_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NextTrainingSession")
                    {
                        LanguageUtility.NextTrainingSession_en = translation.EnglishTranslation;
                        LanguageUtility.NextTrainingSession_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NextBookedSession")
                    {
                        LanguageUtility.NextBookedSession_en = translation.EnglishTranslation;
                        LanguageUtility.NextBookedSession_ar = translation.ArabicTranslation;
                    }
                    // As with the key above, only the exact spelling "NoSessionAavailable" selects
                    // this branch.
                    if (translation.TranslationKey == "NoSessionAavailable")
                    {
                        LanguageUtility.NoSessionAavailable_en = translation.EnglishTranslation;
                        LanguageUtility.NoSessionAavailable_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "MonthlyEvent")
                    {
                        LanguageUtility.MonthlyEvent_en = translation.EnglishTranslation;
                        LanguageUtility.MonthlyEvent_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BuyTrainingSession")
                    {
                        LanguageUtility.BuyTrainingSession_en = translation.EnglishTranslation;
                        LanguageUtility.BuyTrainingSession_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectPackage")
                    {
                        LanguageUtility.SelectPackage_en = translation.EnglishTranslation;
                        LanguageUtility.SelectPackage_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BookSession")
                    {
                        LanguageUtility.BookSession_en = translation.EnglishTranslation;
                        LanguageUtility.BookSession_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SessionsLeft")
                    {
                        LanguageUtility.SessionsLeft_en = translation.EnglishTranslation;
                        LanguageUtility.SessionsLeft_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "TrainingPackage")
                    {
                        LanguageUtility.TrainingPackage_en = translation.EnglishTranslation;
                        LanguageUtility.TrainingPackage_ar = translation.ArabicTranslation;
                    }
                    // "Book" is matched whole. "BookClass", "BookSession", "BookGXClass" and
                    // "BookedSession" start with the same letters but go to their own branches.
                    if (translation.TranslationKey == "Book")
                    {
                        LanguageUtility.Book_en = translation.EnglishTranslation;
                        LanguageUtility.Book_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "JoinNow")
                    {
                        LanguageUtility.JoinNow_en = translation.EnglishTranslation;
                        LanguageUtility.JoinNow_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SessionList")
                    {
                        LanguageUtility.SessionList_en = translation.EnglishTranslation;
                        LanguageUtility.SessionList_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "BookedSession")
                    {
                        LanguageUtility.BookedSession_en = translation.EnglishTranslation;
                        LanguageUtility.BookedSession_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Price")
                    {
                        LanguageUtility.Price_en = translation.EnglishTranslation;
                        LanguageUtility.Price_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "ProceedToPayment")
                    {
                        LanguageUtility.ProceedToPayment_en = translation.EnglishTranslation;
                        LanguageUtility.ProceedToPayment_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectedTrainer")
                    {
                        LanguageUtility.SelectedTrainer_en = translation.EnglishTranslation;
                        LanguageUtility.SelectedTrainer_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectedPackage")
                    {
                        LanguageUtility.SelectedPackage_en = translation.EnglishTranslation;
                        LanguageUtility.SelectedPackage_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "SelectCardType")
                    {
                        LanguageUtility.SelectCardType_en = translation.EnglishTranslation;
                        LanguageUtility.SelectCardType_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Plan")
                    {
                        LanguageUtility.Plan_en = translation.EnglishTranslation;
                        LanguageUtility.Plan_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "ExpiryDate")
                    {
                        LanguageUtility.ExpiryDate_en = translation.EnglishTranslation;
                        LanguageUtility.ExpiryDate_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "NameOnCard")
                    {
                        LanguageUtility.NameOnCard_en = translation.EnglishTranslation;
                        LanguageUtility.NameOnCard_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "CardNumber")
                    {
                        LanguageUtility.CardNumber_en = translation.EnglishTranslation;
                        LanguageUtility.CardNumber_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Trainers")
                    {
                        LanguageUtility.Trainers_en = translation.EnglishTranslation;
                        LanguageUtility.Trainers_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Package")
                    {
                        LanguageUtility.Package_en = translation.EnglishTranslation;
                        LanguageUtility.Package_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Remaining")
                    {
                        LanguageUtility.Remaining_en = translation.EnglishTranslation;
                        LanguageUtility.Remaining_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Upcoming")
                    {
                        LanguageUtility.Upcoming_en = translation.EnglishTranslation;
                        LanguageUtility.Upcoming_ar = translation.ArabicTranslation;
                    }
                    // "Previous" and "PreviouslyBookedGXClass" share a prefix, but only an exact
                    // "Previous" key writes this pair.
                    if (translation.TranslationKey == "Previous")
                    {
                        LanguageUtility.Previous_en = translation.EnglishTranslation;
                        LanguageUtility.Previous_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Cancel")
                    {
                        LanguageUtility.Cancel_en = translation.EnglishTranslation;
                        LanguageUtility.Cancel_ar = translation.ArabicTranslation;
                    }
                    // Only the bare key "Select" lands here. "SelectType", "SelectTrainer",
                    // "SelectPackage" and the other keys starting with "Select" each have their
                    // own branch.
                    if (translation.TranslationKey == "Select")
                    {
                        LanguageUtility.Select_en = translation.EnglishTranslation;
                        LanguageUtility.Select_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "ViewBookings")
                    {
                        LanguageUtility.ViewBookings_en = translation.EnglishTranslation;
                        LanguageUtility.ViewBookings_ar = translation.ArabicTranslation;
                    }
                    if (translation.TranslationKey == "Yes")
                    {
                        LanguageUtility.Yes_en = translation.EnglishTranslation;
                        LanguageUtility.Yes_ar = translation.ArabicTranslation;
                    }
                    // "No" is matched whole, so "NoRecordsFound" and "NoSessionAavailable" do not
                    // reach this branch.
                    if (translation.TranslationKey == "No")
                    {
                        LanguageUtility.No_en = translation.EnglishTranslation;
                        LanguageUtility.No_ar = translation.ArabicTranslation;
                    }
                    // In C#, "\\n" is the two characters backslash and n, and "\n" is one
                    // line-feed character. A server text such as Book this class?\nTime 6pm,
                    // written with a real backslash, is therefore stored as two lines. A text with
                    // no backslash-n is stored unchanged.
                    if (translation.TranslationKey == "BookClassConfirmationMessage")
                    {
                        // A missing text is stored as null, as for every other key, and the loop
                        // goes on to the later entries.
                        LanguageUtility.BookClassConfirmationMessage_en = translation.EnglishTranslation?.Replace("\\n", "\n");
                        // The Arabic text gets the same conversion. Both languages break at the
                        // same places when the server marks them the same way.
                        LanguageUtility.BookClassConfirmationMessage_ar = translation.ArabicTranslation?.Replace("\\n", "\n");
                    }
                    if (translation.TranslationKey == "BookClassWithSpotConfirmationMessage")
                    {
                        // The same rule applies as for BookClassConfirmationMessage. The texts are
                        // split on the literal backslash-n before storing, and a null text on
                        // either side is stored as null.
                        LanguageUtility.BookClassWithSpotConfirmationMessage_en = translation.EnglishTranslation?.Replace("\\n", "\n");
                        // Replace swaps every occurrence, scanning from the start without overlap.
                        // A text a\nb\nc becomes three lines. With a doubled backslash, a\\nb
                        // becomes "a", one backslash, a line break, then "b", because the match
                        // starts at the second backslash.
                        LanguageUtility.BookClassWithSpotConfirmationMessage_ar = translation.ArabicTranslation?.Replace("\\n", "\n");
                    }
                    // Only this key and the two branches just above it convert backslash-n to a
                    // line break. The ?. leaves a null text as null instead of throwing, so a
                    // missing translation here does not stop the loop.
                    if (translation.TranslationKey == "SpotAlreadyBooked")
                    {
                        LanguageUtility.SpotAlreadyBooked_en = translation.EnglishTranslation?.Replace("\\n", "\n");
                        // The Arabic side is converted independently. A null Arabic text is stored
                        // as null, while the English text from the same entry is still converted
                        // and stored.
                        LanguageUtility.SpotAlreadyBooked_ar = translation.ArabicTranslation?.Replace("\\n", "\n");
                    }
                    // Unlike the three keys above, this message is stored raw. A backslash-n sent
                    // for it remains as two visible characters.
                    if (translation.TranslationKey == "NoRecordsFound")
                    {
                        LanguageUtility.NoRecordsFound_en = translation.EnglishTranslation;
                        LanguageUtility.NoRecordsFound_ar = translation.ArabicTranslation;
                    }
                    // This is the last comparison for an entry. After it, the loop moves on to the
                    // next entry whether or not any branch matched.
                    if (translation.TranslationKey == "Home")
                    {
                        LanguageUtility.Home_en = translation.EnglishTranslation;
                        LanguageUtility.Home_ar = translation.ArabicTranslation;
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message goes to the console; its type and stack trace are not
                // written. The exception is not rethrown, so the caller continues as if every
                // entry had been applied. Entries before the failing one stay applied: if the
                // third element is null, the first two have already written their pairs, and the
                // rest of the list is never read.
                Console.WriteLine(e.Message);
            }
        }
    }
}
