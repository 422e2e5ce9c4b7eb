/*
 * Reads an uncompressed 256-colour indexed TGA file and builds a Unity texture from it. Initialize
 * loads the bytes, rejects other image types, decodes the palette and records where the
 * one-byte-per-pixel indices begin. The header properties read their fields straight from the
 * loaded bytes. The CreateTexture methods look up each pixel's index in ColorTable or a palette
 * passed in, with or without alpha.
 */
using System;
using UnityEngine;

public class TGAImage
{
    /// <summary>
    /// Values match the image type code in byte 2 of the TGA header.
    /// </summary>
    public enum ImageType
    {
        NONE = 0,
        INDEX256 = 1,
        FULLCOLOR = 2,
        MONO = 3,
        INDEX_RLE = 9,
        FULLCOLOR_RLE = 10,
        MONO_RLE = 11
    }

	/**
     * @attention "Glb gl_tex_bg03.tga [Index]" only
	 */
    
    public Color[] ColorTable {get; protected set;}
    protected byte[] binaryData;
    protected int pixelPosition;
    public bool IsExistColorMap
    {
        get
        {
            if (binaryData == null || binaryData.Length < 2)
            {
                return false;
            }
            return binaryData[1] == 1;
        }
    }

    public ImageType Type
    {
        get
        {
            if (binaryData == null || binaryData.Length < 3)
            {
                return ImageType.NONE;
            }

            return (ImageType)binaryData[2];
        }
    }

    public int Width
    {
        get
        {
            if (binaryData == null || binaryData.Length < 14)
            {
                return 0;
            }

            return BitConverter.ToInt16(binaryData, 12);
        }
    }

    public int Height
    {
        get
        {
            if (binaryData == null || binaryData.Length < 16)
            {
                return 0;
            }

            return BitConverter.ToInt16(binaryData, 14);
        }
    }

    public void Initialize(string sourcePath, bool isReadPaletteOnly)
    {
        binaryData = ResourceLoader.LoadByte(sourcePath);
        if(binaryData == null)
        {
            Debug.LogError("[read result is null[" + sourcePath + "]");
            return;
        }

        if(Type != ImageType.INDEX256)
        {
            Debug.LogError("[no support file format: format No" + Type);
            return;
        }

        // Bytes 5-6 hold the palette length and byte 7 the entry size in bits; BitConverter reads
        // them in the platform's byte order.
        var colorTableSize = BitConverter.ToInt16(binaryData, 5);
        int pixelBytePerBit = binaryData[7];

        if(pixelBytePerBit < 24)
        {
            Debug.LogError("[no support file colormap format " + pixelBytePerBit);
        }

        // Palette entries are read from offset 18, directly after the fixed header; byte 0, the
        // image ID length, is not read.
        int pixelColorTablePosition = 18;

        if(IsExistColorMap)
        {
            Color[] targetColorTable = new Color[colorTableSize];

            for(int i = 0; i < colorTableSize; ++i)
            {
                // Entries are stored blue, green, red, then alpha when wider than 24 bits. The
                // step is the entry size in bytes, so 256 entries of 24 bits end at offset 786,
                // where the pixel indices begin.
                targetColorTable[i].b = binaryData[pixelColorTablePosition] / 255.0f;
                targetColorTable[i].g = binaryData[pixelColorTablePosition + 1] / 255.0f;
                targetColorTable[i].r = binaryData[pixelColorTablePosition + 2] / 255.0f;
                if (pixelBytePerBit > 24)
                {
                    targetColorTable[i].a = binaryData[pixelColorTablePosition + 3] / 255.0f;
                }
                else
                {
                    targetColorTable[i].a = 1.0f;
                }
                pixelColorTablePosition += pixelBytePerBit / 8;
            }

            ColorTable = targetColorTable;
        }
        else
        {
            // Without a colour map the palette is empty and pixel data is taken from offset 18, so
            // creating a texture needs a palette passed in that covers every index.
            ColorTable = new Color[0];
        }

        pixelPosition = pixelColorTablePosition;

        if(isReadPaletteOnly)
        {
            return;
        }
    }

    public Texture CreateTexture()
    {
        return CreateTexture(ColorTable);
    }

    public Texture CreateTextureWithAlpha()
    {
        return CreateTextureWithAlpha(ColorTable);
    }

    /// <summary>
    /// RGB24 drops palette alpha, while CreateTextureWithAlpha keeps it with ARGB32.
    /// </summary>
    public Texture CreateTexture(Color[] colorTable)
    {
        return CreateTextureImpl(colorTable, TextureFormat.RGB24);
    }

    public Texture CreateTextureWithAlpha(Color[] colorTable)
    {
        return CreateTextureImpl(colorTable, TextureFormat.ARGB32);
    }

    protected Texture CreateTextureImpl(Color[] colorTable, TextureFormat format)
    {
        return CreateTextureBySetPixel(colorTable, format);
    }

    protected Texture CreateTextureFastImpl(Color[] colorTable, TextureFormat format)
    {
        return CreateTextureBySetPixels(colorTable, format);
    }

    /// <summary>
    /// Writes pixels one at a time into a texture with mipmaps; Apply uploads the result and
    /// rebuilds the mip levels.
    /// </summary>
    protected Texture CreateTextureBySetPixel(Color[] colorTable, TextureFormat format)
    {
        if(binaryData == null)
        {
            return null;
        }

        int width = Width;
        int height = Height;

        Texture2D texture = new Texture2D(width, height, format, true);

        if(texture == null)
        {
            return null;
        }

        for(int y = 0; y < height; ++y)
        {
            for(int x = 0; x < width; ++x)
            {
                texture.SetPixel(x, y, colorTable[GetPixelIndex(x, y)]);
            }
        }
        texture.Apply();

        return texture;
    }

    protected Texture CreateTextureBySetPixels(Color[] colorTable, TextureFormat format)
    {
        if(binaryData == null)
        {
            return null;
        }

        int width = Width;
        int height = Height;

        Texture2D texture = new Texture2D(width, height, format, false);

        if (texture == null)
        {
            return null;
        }

        // GetPixels returns a row-major array, so slot y * width + x is the pixel SetPixel(x, y)
        // would write, and one SetPixels call replaces the per-pixel loop.
        Color[] colors = texture.GetPixels();
        for(int y = 0; y < height; ++y)
        {
            for(int x = 0; x < width; ++x)
            {
                colors[y * width + x] = colorTable[GetPixelIndex(x, y)];
            }
        }

        texture.SetPixels(colors);
        texture.Apply();

        return texture;
    }

    /// <summary>
    /// Each pixel is one index byte, with rows stored one after another; file row y becomes texture
    /// row y, which Unity counts from the bottom.
    /// </summary>
    protected int GetPixelIndex(int posX, int posY)
    {
        if(binaryData == null)
        {
            return 0;
        }
        int f = pixelPosition;

        return binaryData[f + posY * Width + posX];
    }
}
