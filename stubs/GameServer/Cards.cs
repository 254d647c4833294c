// Stand-in for the game server's card (brave) functions: the card list, draws, training,
// evolution, skill transfer, teams, protection, weapons and the extra team cost.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private const int CardLvExpKeyBase = 1000;  // CardLVExpTemplate id = lv type * 1000 + card lv
        private const int LvTypeKeyBase = 100;      // LVTypeStarValTemplate id = lv type * 100 + star; CardBreakthroughTemplate = target * 100 + source

        private void RegisterCardHandlers()
        {
            On("CardsInfo", CardsInfo);
            On("DrawCard", DrawCard);
            On("DrawInfo", DrawInfo);
            On("CardMix", CardMix);
            On("CardSell", CardSell);
            On("CardEvolution", CardEvolution);
            On("CardSkillTransfer", CardSkillTransfer);
            On("CardTeamChange", CardTeamChange);
            On("CardProtect", CardProtect);
            On("CardEquipArm", CardEquipArm);
            On("BuyExtraCardCost", BuyExtraCardCost);
        }

        private JObject CardsInfo(Request r, Player p)
        {
            JObject o = Ok();
            o["cards_data"] = CardsJson(p.Cards);
            return o;
        }

        private JObject DrawInfo(Request r, Player p)
        {
            JObject o = Ok();
            o["PacketInfo"] = CountsJson(m_Tables["CardDrawTemplate"], p.DrawCounts);
            return o;
        }

        private static JArray CountsJson(Table table, Dictionary<int, int> counts)
        {
            JArray a = new JArray();
            foreach (Row row in table.Rows)
            {
                int n;
                counts.TryGetValue((int)row.Id, out n);
                a.Add(new JObject { ["item_id"] = row.Id, ["buy_count"] = n });
            }
            return a;
        }

        /// <summary>A card template drawn by the star weights (Game_play_card_star_weight) of a draw.</summary>
        private int RollCard(long drawId)
        {
            List<Row> cards = m_Tables["CardNPCTemplate"].Rows;
            if (cards.Count == 0)
                return 0;
            Table weights = m_Tables["Game_play_card_star_weight"];
            Row w = weights.Find(drawId) ?? (weights.Rows.Count > 0 ? weights.Rows[0] : null);
            int star = 0;
            if (w != null)
            {
                long total = 0;
                for (int i = 1; i <= 6; i++)
                    total += Math.Max(0, w.Long("Weight" + i));
                if (total > 0)
                {
                    long pick = (long)(m_Random.NextDouble() * total);
                    for (int i = 1; i <= 6; i++)
                    {
                        pick -= Math.Max(0, w.Long("Weight" + i));
                        if (pick < 0)
                        {
                            star = i;
                            break;
                        }
                    }
                }
            }
            List<Row> pool = new List<Row>();
            foreach (Row c in cards)
                if (star == 0 || c.Int("Star") == star)
                    pool.Add(c);
            if (pool.Count == 0)
                pool = cards;
            return (int)pool[m_Random.Next(pool.Count)].Id;
        }

        private JObject DrawCard(Request r, Player p)
        {
            Row draw = m_Tables["CardDrawTemplate"].Find(r.Long("draw_id"));
            if (draw == null)
                return Refuse();
            int count;
            p.DrawCounts.TryGetValue((int)draw.Id, out count);
            if (draw.Long("GetLimit") > 0 && count >= draw.Long("GetLimit"))
                return Refuse();
            int num = Math.Max(1, draw.Int("GetNum"));
            if (p.CardNum > 0 && p.Cards.Count + num > p.CardNum)
                return Refuse();
            if (!Pay(p, draw.Long("PayID"), draw.Long("PayNum")))
                return Refuse();
            p.DrawCounts[(int)draw.Id] = count + 1;
            List<Card> got = new List<Card>();
            for (int i = 0; i < num; i++)
            {
                int cardId = RollCard(draw.Id);
                if (cardId != 0)
                    got.Add(NewCard(p, cardId));
            }
            JObject o = Ok();
            o["cards_data"] = CardsJson(got);
            return o;
        }

        private static int SkillLv(string skill)
        {
            string[] f = (skill ?? string.Empty).Split(',');
            int lv;
            return f.Length > 1 && int.TryParse(f[1], out lv) ? lv : 0;
        }

        private static long SkillId(string skill)
        {
            string[] f = (skill ?? string.Empty).Split(',');
            long id;
            return f.Length > 0 && long.TryParse(f[0], out id) ? id : 0;
        }

        private Row StarVal(Card c)
        {
            Row npc = m_Tables["CardNPCTemplate"].Find(c.CardId);
            return npc == null ? null : m_Tables["LVTypeStarValTemplate"].Find(c.LvType * LvTypeKeyBase + npc.Long("Star"));
        }

        private bool SameNpcType(Row a, Row b)
        {
            return a != null && b != null && a.Long("Type") == b.Long("Type");
        }

        private List<Row> SortedLvExp()
        {
            List<Row> rows = new List<Row>(m_Tables["CardLVExpTemplate"].Rows);
            rows.Sort((x, y) => x.Id.CompareTo(y.Id));
            return rows;
        }

        /// <summary>Training: the exp of the eaten cards (as the lobby previews it, times the mix luck), coin by the target's level.</summary>
        private JObject CardMix(Request r, Player p)
        {
            Card target = p.FindCard(r.Int("target_card"));
            List<long> ids = r.Array("mix_cards");
            if (target == null || ids.Count == 0)
                return Refuse();
            List<Card> eaten = new List<Card>();
            foreach (long id in ids)
            {
                Card c = p.FindCard((int)id);
                if (c == null || c == target || eaten.Contains(c) || c.ProtectFlag == 1)
                    return Refuse();
                eaten.Add(c);
            }
            Row targetNpc = m_Tables["CardNPCTemplate"].Find(target.CardId);
            Row lvExp = m_Tables["CardLVExpTemplate"].Find(target.LvType * CardLvExpKeyBase + target.CardLv);
            int coin = 0;
            int exp = 0;
            foreach (Card c in eaten)
            {
                if (lvExp != null)
                    coin += (int)Math.Ceiling(lvExp.Long("RequireCoin") * (1 + c.CardLv * 0.01f));
                Row npc = m_Tables["CardNPCTemplate"].Find(c.CardId);
                Row starVal = StarVal(c);
                double add = ((npc != null ? npc.Long("BaseOfferExp") : 0) + c.CardLv * 10.0) * ((starVal != null ? starVal.Long("OfferExpVal") : 100) * 0.01f);
                if (SameNpcType(targetNpc, npc))
                    add *= 1.5f;
                exp += (int)Math.Ceiling(add);
            }
            if (p.Coin < coin)
                return Refuse();
            int roll = m_Random.Next(100);
            int mixType = roll < 5 ? 3 : roll < 20 ? 2 : 1;
            if (mixType == 2) exp = (int)(exp * 1.5);
            if (mixType == 3) exp *= 2;
            AddItem(p, ItemCoin, -coin);
            foreach (Card c in eaten)
                RemoveCard(p, c.Id);
            // Level from total exp, as the client recounts it; a level type is never left by training.
            List<Row> rows = SortedLvExp();
            long key = target.LvType * CardLvExpKeyBase + target.CardLv;
            int total = target.CardExp;
            foreach (Row row in rows)
            {
                if (row.Id >= key)
                    break;
                total += (int)row.Long("RequireExp");
            }
            int left = total + exp;
            Row at = null;
            foreach (Row row in rows)
            {
                at = row;
                if (left < row.Long("RequireExp"))
                    break;
                left -= (int)row.Long("RequireExp");
            }
            if (at != null)
            {
                int nextType = (int)(at.Id / CardLvExpKeyBase);
                int nextLv = (int)(at.Id % CardLvExpKeyBase);
                if (nextType != target.LvType)
                {
                    Row lvType = m_Tables["LVTypeTemplate"].Find(target.LvType);
                    nextType = target.LvType;
                    nextLv = lvType != null ? lvType.Int("MaxLv") : target.CardLv;
                }
                target.CardExp = left;
                target.LvType = nextType;
                target.CardLv = nextLv;
            }
            Progress(p, 9, 0, 1);
            JObject o = Ok();
            o["exp"] = exp;
            o["mix_type"] = mixType;
            return o;
        }

        /// <summary>A card's team cost: its star plus the ExtraCost of its grade (QuamezoHelper.GetCardStar).</summary>
        private long CardStar(Card c)
        {
            Row npc = m_Tables["CardNPCTemplate"].Find(c.CardId);
            Row lvType = m_Tables["LVTypeTemplate"].Find(c.LvType);
            return (npc != null ? npc.Long("Star") : 0) + (lvType != null ? lvType.Long("ExtraCost") : 0);
        }

        /// <summary>Dismissal (FireMsgUI): a locked card stays; the coin is the lobby's price, star squared times the level.</summary>
        private JObject CardSell(Request r, Player p)
        {
            List<long> ids = r.Array("sell_cards");
            if (ids.Count == 0)
                return Refuse();
            double price = 0;
            foreach (long id in ids)
            {
                Card c = p.FindCard((int)id);
                if (c == null || c.ProtectFlag == 1)
                    return Refuse();
                long star = CardStar(c);
                double b = Math.Pow(star, 2);
                price += b * 10 + b * 10 * c.CardLv * (100L + ((c.LvType + star - 1L) * 10L));
            }
            foreach (long id in ids)
                RemoveCard(p, (int)id);
            AddItem(p, 1, (int)price);
            return Ok();
        }

        private JObject CardEvolution(Request r, Player p)
        {
            Card target = p.FindCard(r.Int("target_card"));
            Card offer = p.FindCard(r.Int("offer_card"));
            bool protect = r.Int("protectFlag") == 1;
            if (target == null || offer == null || target == offer || offer.ProtectFlag == 1)
                return Refuse();
            Row npc = m_Tables["CardNPCTemplate"].Find(target.CardId);
            if (npc != null && npc.Long("LvTypeMax") > 0 && target.LvType >= npc.Long("LvTypeMax"))
                return Refuse();
            Row chance = m_Tables["CardBreakthroughTemplate"].Find(target.LvType * LvTypeKeyBase + offer.LvType);
            int payGold = npc != null ? npc.Int("LvTypeUpProtect") : 0;
            if (protect && p.Gold < payGold)
                return Refuse();
            bool success = m_Random.Next(100) < (chance != null ? chance.Int("Probability") : 100);
            if (protect)
            {
                p.Gold -= payGold;
                if (success)
                    RemoveCard(p, offer.Id);
            }
            else
            {
                RemoveCard(p, offer.Id);
            }
            if (success)
            {
                target.LvType += 1;
                target.CardExp = 0;
                target.CardLv = 1;
                Progress(p, 10, 0, 1);
            }
            JObject o = Ok();
            o["evoiution_res"] = success ? 1 : 0;
            return o;
        }

        private static string GetSkill(Card c, int index)
        {
            return index == 0 ? c.Skill1 : index == 1 ? c.Skill2 : c.Skill3;
        }

        private static void SetSkill(Card c, int index, string skill)
        {
            if (index == 0) c.Skill1 = skill;
            else if (index == 1) c.Skill2 = skill;
            else c.Skill3 = skill;
        }

        private JObject CardSkillTransfer(Request r, Player p)
        {
            Card target = p.FindCard(r.Int("target_card"));
            Card offer = p.FindCard(r.Int("offer_card"));
            int targetSlot = r.Int("target_card_skill") - 1;
            int offerSlot = r.Int("offer_card_skill") - 1;
            bool protect = r.Int("protectFlag") == 1;
            if (target == null || offer == null || target == offer || offer.ProtectFlag == 1 || targetSlot < 0 || targetSlot > 2 || offerSlot < 0 || offerSlot > 2)
                return Refuse();
            string skill = GetSkill(offer, offerSlot);
            Row skillRow = m_Tables["CardSkillTemplate"].Find(SkillId(skill));
            if (skillRow == null)
                return Refuse();
            Row starVal = StarVal(target);
            int payGold = starVal != null ? starVal.Int("SkillProtect") : 0;
            if (protect && p.Gold < payGold)
                return Refuse();
            int bonus = 0;
            if (targetSlot == offerSlot)
                bonus = P("SameSkillGive" + (targetSlot + 1));
            int percent = skillRow.Int("GivePL") + bonus + SkillLv(skill);
            // With no tries left (PassSkillNum - SkillGiveCount) the lobby shows 100%.
            bool sure = P("PassSkillNum") - target.SkillGiveCount <= 0;
            bool success = sure || m_Random.Next(100) < percent;
            if (protect)
                p.Gold -= payGold;
            if (!success)
            {
                if (!protect)
                    RemoveCard(p, offer.Id);
                target.SkillGiveCount += 1;
            }
            else
            {
                SetSkill(target, targetSlot, skill);
                RemoveCard(p, offer.Id);
                target.SkillGiveCount = 1;
                Progress(p, 11, 0, 1);
            }
            JObject o = Ok();
            o["transfer_res"] = success ? 1 : 0;
            return o;
        }

        private bool ReadTeam(Player p, List<long> ids, int[] team)
        {
            for (int i = 0; i < 5; i++)
            {
                int id = i < ids.Count ? (int)ids[i] : 0;
                if (id != 0 && p.FindCard(id) == null)
                    return false;
                team[i] = id;
            }
            return true;
        }

        private JObject CardTeamChange(Request r, Player p)
        {
            int[] atk = new int[5], def = new int[5], adv = new int[5];
            if (!ReadTeam(p, r.Array("atk_team"), atk) || !ReadTeam(p, r.Array("def_team"), def) || !ReadTeam(p, r.Array("adv_team"), adv))
                return Refuse();
            p.AtkTeam = atk;
            p.DefTeam = def;
            p.AdvTeam = adv;
            return Ok();
        }

        private JObject CardProtect(Request r, Player p)
        {
            Card c = p.FindCard(r.Int("target_card"));
            if (c == null)
                return Refuse();
            c.ProtectFlag = r.Int("protectFlag");
            return Ok();
        }

        private JObject CardEquipArm(Request r, Player p)
        {
            Card c = p.FindCard(r.Int("target_card"));
            long weapon = r.Long("weapon");
            if (c == null || (weapon != 0 && p.ArmCollect.Get(weapon) <= 0))
                return Refuse();
            // The weapon id goes into the first field, each field then ends with a comma, as the client writes it.
            string[] fields = (c.Weapon ?? "0").Split(',');
            fields[0] = weapon.ToString();
            c.Weapon = string.Join(",", fields) + ",";
            if (weapon != 0)
                p.ArmCollect.Set(weapon, Math.Max(0, p.ArmCollect.Get(weapon) - 1));
            return Ok();
        }

        private JObject BuyExtraCardCost(Request r, Player p)
        {
            // One buy for every LvBuyTeamCost levels (QuamezoHelper.IsStarLimit).
            int lvPerBuy = P("LvBuyTeamCost");
            if (lvPerBuy <= 0 || p.CardCostExtraBuy >= p.Lv / lvPerBuy)
                return Refuse();
            if (!Pay(p, P("BuyTeamCostItem"), P("BuyTeamCostItemNum")))
                return Refuse();
            p.CardCostExtraBuy += 1;
            return Ok();
        }
    }
}
