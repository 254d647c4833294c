/*
 * Defines network messages that are written to a StreamEncoder and, in one case, read back from a
 * StreamDecoder. Each Serialize writes two leading bytes, sometimes a third, and then the
 * message's fields in a fixed order, which a receiver must read back in exactly that order. Only
 * CommonCharacterDetailInfoNetMsg decodes anything. Its Deserialize reads the same fields
 * Serialize writes but not the leading bytes, so the decoder must already be past them when it is
 * called.
 */
using System;
using System.Text;
namespace Peldevio
{
    public class LoginNetMsg : NetMessage
    {
        public LoginNetMsg()
        {
        }

        public string Account { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Writes 130, which is the same byte value as the 0x82 used by the other login and account
        /// messages, then the account and password strings in that order.
        /// </summary>
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(130);
            Encoder.EncodeByte(22);
            Encoder.EncodeString(Account);
            Encoder.EncodeString(Password);
        }

        /// <summary>
        /// Nothing is read back, so a decoded instance leaves Account and Password null.
        /// </summary>
        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }

    public class LoginTokenNetMsg : NetMessage
    {
        public LoginTokenNetMsg()
        {
        }

        public string TokenCode { get; set; }

        public override void Serialize(StreamEncoder Encoder)
        {
            // Shares its first two bytes with LoginFacebookNetMsg. Only the third byte (3 here, 2
            // there) tells the two apart before the string.
            Encoder.EncodeByte(0x82);
            Encoder.EncodeByte(23);
            Encoder.EncodeByte(3);
            Encoder.EncodeString(TokenCode);
        }

        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }

    public class LoginFacebookNetMsg : NetMessage
    {
        public LoginFacebookNetMsg()
        {
        }

        public string InputToken { get; set; }

        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x82);
            Encoder.EncodeByte(23);
            Encoder.EncodeByte(2);
            Encoder.EncodeString(InputToken);
        }

        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }
    public class CreateCharacterNetMsg : NetMessage
    {
        public string PlayerName;
        public UInt16 Hair;
        public UInt16 Face;
        public UInt16 Head;
        public UInt16 Body;
        public UInt16 Weapon;
        public CreateCharacterNetMsg()
        {

        }
        /// <summary>
        /// Writes the name string followed by five 16-bit values in hair, face, head, body, weapon
        /// order.
        /// </summary>
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x83);
            Encoder.EncodeByte(31);
            Encoder.EncodeString(PlayerName);
            Encoder.EncodeUShort(Hair);
            Encoder.EncodeUShort(Face);
            Encoder.EncodeUShort(Head);
            Encoder.EncodeUShort(Body);
            Encoder.EncodeUShort(Weapon);
        }
        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }
    public class SelectCharacterNetMsg : NetMessage
    {
        public SelectCharacterNetMsg()
        {

        }
        /// <summary>
        /// Carries no fields, only the two leading bytes. CommonCharacterDetailInfoNetMsg writes
        /// the same two bytes and then its fields, so the two messages differ only by what follows.
        /// </summary>
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x83);
            Encoder.EncodeByte(29);
        }
        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }
    public class CreateAccountNetMsg : NetMessage
    {
        public byte CreateType;
        public string Account;
        public string Password;

        public CreateAccountNetMsg()
        {
        }
        /// <summary>
        /// CreateType is written as a raw byte between the two leading bytes and the strings. Its
        /// value is not checked here.
        /// </summary>
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x82);
            Encoder.EncodeByte(24);
            Encoder.EncodeByte(CreateType);
            Encoder.EncodeString(Account);
            Encoder.EncodeString(Password);
        }
        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }
    public class SendVersionNetMsg : NetMessage
    {
        public string Version;

        public SendVersionNetMsg()
        {
        }
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x82);
            Encoder.EncodeByte(18);
            Encoder.EncodeString(Version);
        }
        public override void Deserialize(StreamDecoder Decoder)
        {
        }
    }
    public class CommonCharacterDetailInfoNetMsg : NetMessage
    {
        public string m_Account;
        public string m_PlayerName;
        public ulong m_PlayerID;
        public byte m_byGameID;
        public string m_CharacterInfo;

        public CommonCharacterDetailInfoNetMsg()
        {
        }
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x83);
            Encoder.EncodeByte(29);
            Encoder.EncodeString(m_Account);
            Encoder.EncodeString(m_PlayerName);
            Encoder.EncodeUInt64(m_PlayerID);
            Encoder.EncodeByte(m_byGameID);
            Encoder.EncodeString(m_CharacterInfo);
        }
        /// <summary>
        /// Reads in the order Serialize writes: account, name, 64-bit player ID, one byte, then the
        /// info string.
        /// </summary>
        public override void Deserialize(StreamDecoder Decoder)
        {
            m_Account = Decoder.DecodeString();
            m_PlayerName = Decoder.DecodeString();
            m_PlayerID = Decoder.DecodeUInt64();
            m_byGameID = Decoder.DecodeByte();
            m_CharacterInfo = Decoder.DecodeString();
        }
    }
    public class PingNetMsg : NetMessage
    {
        public Int64 m_Ticks;

        public PingNetMsg()
        {
        }
        /// <summary>
        /// Writes m_Ticks as a signed 64-bit value after the two leading bytes. Deserialize is
        /// empty, so an instance decoded from a stream keeps m_Ticks at 0.
        /// </summary>
        public override void Serialize(StreamEncoder Encoder)
        {
            Encoder.EncodeByte(0x84);
            Encoder.EncodeByte(17);
            Encoder.EncodeInt64(m_Ticks);
        }
        public override void Deserialize(StreamDecoder Decoder)
        {
        }

    }
}
