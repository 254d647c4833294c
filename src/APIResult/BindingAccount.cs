using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for BindingAccount: the binding state and whether the binding reward can be
    /// taken.
    /// </summary>
    public class BindingAccount {
        public BindingAccount() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }
        [JsonProperty("binding_rwd_flag")]
        public int BindingRwdFlag { get; set; }

    }

}
