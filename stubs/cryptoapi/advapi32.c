/*
 * Stand-in for the CryptoAPI calls of advapi32.dll that CryptoApiHelper makes, built as
 * libadvapi32.so so that Mono finds it beside CryptoVault.dll. OpenSSL's libcrypto does the work:
 * SHA-512 or SHA-1 hash objects, an AES-256 key derived from a hash value, and CBC encryption with
 * a zero starting vector that pads the final block and carries the chain across non-final calls.
 * Failures return FALSE and set the code through SetLastError (the kernel32 stand-in).
 */
#include <openssl/evp.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define PROV_RSA_AES 24
#define CALG_SHA 0x8004
#define CALG_SHA_512 0x800e
#define CALG_AES_256 0x6610
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MORE_DATA 234
#define NTE_BAD_KEY 0x80090003u
#define NTE_BAD_DATA 0x80090005u
#define NTE_BAD_ALGID 0x80090008u
#define NTE_BAD_PROV_TYPE 0x80090014u
#define BLOCK 16
#define KEY_SIZE 32

void SetLastError(uint32_t code);

typedef struct { uint32_t type; } provider;
typedef struct { EVP_MD_CTX *md; } hash;
typedef struct {
    unsigned char secret[KEY_SIZE];
    EVP_CIPHER_CTX *encryptor;
    EVP_CIPHER_CTX *decryptor;
} key;

static int fail(uint32_t code)
{
    SetLastError(code);
    return 0;
}

/* starts a new chain, as after a final block */
static void restart(key *k, EVP_CIPHER_CTX *chain, int encrypt)
{
    static const unsigned char zero_iv[BLOCK];
    EVP_CipherInit_ex(chain, EVP_aes_256_cbc(), NULL, k->secret, zero_iv, encrypt);
    EVP_CIPHER_CTX_set_padding(chain, 0);
}

int CryptAcquireContext(provider **phProv, const char *container, const char *providerName,
                        uint32_t provType, uint32_t flags)
{
    if (phProv == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    if (provType != PROV_RSA_AES)
        return fail(NTE_BAD_PROV_TYPE);
    *phProv = calloc(1, sizeof(provider));
    (*phProv)->type = provType;
    return 1;
}

int CryptReleaseContext(provider *hProv, uint32_t flags)
{
    if (hProv == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    free(hProv);
    return 1;
}

int CryptCreateHash(provider *hProv, uint32_t algid, key *hKey, uint32_t flags, hash **phHash)
{
    const EVP_MD *type = algid == CALG_SHA_512 ? EVP_sha512() : algid == CALG_SHA ? EVP_sha1() : NULL;
    if (hProv == NULL || phHash == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    if (type == NULL)
        return fail(NTE_BAD_ALGID);
    *phHash = malloc(sizeof(hash));
    (*phHash)->md = EVP_MD_CTX_new();
    EVP_DigestInit_ex((*phHash)->md, type, NULL);
    return 1;
}

int CryptHashData(hash *hHash, const unsigned char *data, uint32_t length, uint32_t flags)
{
    if (hHash == NULL || (data == NULL && length != 0))
        return fail(ERROR_INVALID_PARAMETER);
    EVP_DigestUpdate(hHash->md, data, length);
    return 1;
}

int CryptDestroyHash(hash *hHash)
{
    if (hHash == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    EVP_MD_CTX_free(hHash->md);
    free(hHash);
    return 1;
}

/* the hash value alone when it is long enough, else the 0x36/0x5C expansion of the hash value */
int CryptDeriveKey(provider *hProv, uint32_t algid, hash *hBaseData, uint32_t flags, key **phKey)
{
    unsigned char value[EVP_MAX_MD_SIZE], pad[64], expanded[2 * EVP_MAX_MD_SIZE];
    unsigned int length, half;
    const EVP_MD *type;
    EVP_MD_CTX *copy;
    int i;

    if (hProv == NULL || hBaseData == NULL || phKey == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    if (algid != CALG_AES_256)
        return fail(NTE_BAD_ALGID);
    type = EVP_MD_CTX_md(hBaseData->md);
    copy = EVP_MD_CTX_new();
    EVP_MD_CTX_copy_ex(copy, hBaseData->md);
    EVP_DigestFinal_ex(copy, value, &length);
    EVP_MD_CTX_free(copy);

    *phKey = calloc(1, sizeof(key));
    if (length >= KEY_SIZE) {
        memcpy((*phKey)->secret, value, KEY_SIZE);
    } else {
        for (half = 0; half < 2; half++) {
            memset(pad, half == 0 ? 0x36 : 0x5C, sizeof pad);
            for (i = 0; i < (int)length; i++) pad[i] ^= value[i];
            EVP_Digest(pad, sizeof pad, expanded + half * length, NULL, type, NULL);
        }
        memcpy((*phKey)->secret, expanded, KEY_SIZE);
    }
    (*phKey)->encryptor = EVP_CIPHER_CTX_new();
    (*phKey)->decryptor = EVP_CIPHER_CTX_new();
    restart(*phKey, (*phKey)->encryptor, 1);
    restart(*phKey, (*phKey)->decryptor, 0);
    return 1;
}

int CryptDestroyKey(key *hKey)
{
    if (hKey == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    EVP_CIPHER_CTX_free(hKey->encryptor);
    EVP_CIPHER_CTX_free(hKey->decryptor);
    OPENSSL_cleanse(hKey->secret, KEY_SIZE);
    free(hKey);
    return 1;
}

int CryptEncrypt(key *hKey, void *hHash, int final, uint32_t flags, unsigned char *data,
                 uint32_t *dataLength, uint32_t bufferLength)
{
    uint32_t length, needed;
    int written;

    if (hKey == NULL)
        return fail(NTE_BAD_KEY);
    if (dataLength == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    length = *dataLength;
    if (!final && length % BLOCK != 0)
        return fail(NTE_BAD_DATA);
    needed = final ? (length / BLOCK + 1) * BLOCK : length;
    /* sizing call: tell the length, leave the chain where it is */
    if (data == NULL) {
        *dataLength = needed;
        return 1;
    }
    if (needed > bufferLength) {
        *dataLength = needed;
        return fail(ERROR_MORE_DATA);
    }
    if (final)
        memset(data + length, (int)(needed - length), needed - length);
    EVP_EncryptUpdate(hKey->encryptor, data, &written, data, (int)needed);
    if (final)
        restart(hKey, hKey->encryptor, 1);
    *dataLength = needed;
    return 1;
}

int CryptDecrypt(key *hKey, void *hHash, int final, uint32_t flags, unsigned char *data,
                 uint32_t *dataLength)
{
    uint32_t length, padding, i;
    int written;

    if (hKey == NULL)
        return fail(NTE_BAD_KEY);
    if (dataLength == NULL || (data == NULL && *dataLength != 0))
        return fail(ERROR_INVALID_PARAMETER);
    length = *dataLength;
    if (length % BLOCK != 0 || (final && length == 0))
        return fail(NTE_BAD_DATA);
    EVP_DecryptUpdate(hKey->decryptor, data, &written, data, (int)length);
    if (!final)
        return 1;
    restart(hKey, hKey->decryptor, 0);
    padding = data[length - 1];
    if (padding == 0 || padding > BLOCK)
        return fail(NTE_BAD_DATA);
    for (i = length - padding; i < length; i++)
        if (data[i] != padding)
            return fail(NTE_BAD_DATA);
    *dataLength = length - padding;
    return 1;
}
