/*
 * Plain data classes with settable properties and no logic or checks, shaped for slot lookups,
 * spot allocation, referrals and item purchases; nothing here validates IDs, quantities or prices.
 */
using System;

namespace PellaVik.RequestModels
{
    public class GetAllPersonalSlotForDayRequestModel
    {
        public int SlotId { get; set; }
        public long TrainerUserId { get; set; }
        public int AreaId { get; set; }
        public int BalanceCapacity { get; set; }
        public DateTime SlotStartTime { get; set; }
        public DateTime SlotEndTime { get; set; }
    }

    public class AddReferralRequestModel
    {
        public long RefferedByMemberId { get; set; }
        public string FriendFullName { get; set; }
        public string FriendMobileNo { get; set; }
        public string FriendEmail { get; set; }
    }

    public class GetAvailableSpotWithLayoutRequestModel
    {
        public int SlotId { get; set; }
        /// <summary>
        /// An int here, while every other member ID in these classes is a long.
        /// </summary>
        public int MemberId { get; set; }
    }

    public class AllocateSlotWithSpotToMemberRequestModel
    {
        public long MemberId { get; set; }
        public int SlotId { get; set; }
        public int SpotId { get; set; }
    }

    public class BuyItemUserModel
    {
        /// <summary>
        /// Member, item and trainer IDs are all long in this model, and Price is a double with no
        /// currency or rounding applied here.
        /// </summary>
        public long MemberId { get; set; }
        public long ItemId { get; set; }
        public long TrainerId { get; set; }
        public int Quantity { get; set; }
        public double Price { get; set; }
        public string ItemType { get; set; }
        public int PaymentCardType { get; set; }
    }
}
