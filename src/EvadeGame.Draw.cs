/*
 * Renders each frame with SpriteBatch, choosing a menu path or a gameplay path from game_state.
 * The gameplay path draws the background, water glow, borders, blockers, particles and items into
 * refraction_target. RenderNormalMap then draws distortion sprites into normal_target and
 * composites the first target onto the back buffer through refraction_effect. Enemies, players, UI
 * and the white flash are drawn afterwards straight onto the back buffer, so the distortion never
 * touches them. Outlines come from drawing a shape twice: first in an outline color, then slightly
 * smaller in C_friendly2 on top. Colors, pulse values and flash strength come from Global and from
 * fields that the update code changes every update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Evade
{
    public partial class EvadeGame
    {
        #region Gameplay Draw()
        /// <summary>
        /// XNA calls this once per frame after Update. GS_CONTROL and GS_ENDING share the menu
        /// renderer and GS_GAMEPLAY uses the two-stage gameplay renderer. Any other state matches
        /// no case, so nothing is drawn for it.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            switch (game_state)
            {
                case GameState.GS_CONTROL:
                case GameState.GS_ENDING:
                    MenuDraw(gameTime);
                    break;

                case GameState.GS_GAMEPLAY:
                    GameplayDraw(gameTime);
                    break;
            }
        }
        #endregion

        #region Gameplay MenuDraw()
        /// <summary>
        /// DrawBGColorsMenu opens and closes its own batch, so it has to run before the Begin
        /// below; SpriteBatch throws if Begin is called while a batch is still open. Only
        /// ui_manager[0] is drawn here, so HUD elements kept in ui_manager[1] stay hidden on the
        /// title screen. base.Draw then lets the drawable components in Components draw after the
        /// scene.
        /// </summary>
        public void MenuDraw(GameTime game_time)
        {
            DrawBGColorsMenu();

            // NonPremultiplied blending suits the way this code builds colors: it takes an opaque
            // color and overwrites only c.A. With the default premultiplied state, lowering A
            // alone would brighten sprites rather than fade them.
            this.sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            DrawFlash();
            DrawUIPause();

            this.sprite_batch.End();
            base.Draw(game_time);
        }
        #endregion

        #region Gameplay GameplayDraw()

        public float EDGE_BRIGHT = 0.6f;

        /// <summary>
        /// Draws in two stages. Everything drawn before RenderNormalMap lands in refraction_target
        /// and is seen only through the refraction effect. Everything in the second batch goes
        /// straight onto the back buffer on top of the refracted image. Moving a draw call from one
        /// batch to the other therefore decides whether the water distortion applies to it.
        /// </summary>
        public void GameplayDraw(GameTime game_time)
        {
            // DrawBGColors clears whichever target is bound, so this clears the refraction target
            // to the background color. Its contents are not kept between uses, because LoadContent
            // creates it with DiscardContents, so it must be fully redrawn every frame.
            graphics.GraphicsDevice.SetRenderTarget(refraction_target);

            DrawBGColors();
            // NonPremultiplied is required here for the same reason as in MenuDraw: the particle
            // and item draw code fades sprites by setting only the alpha byte of an opaque color.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            DrawWater();
            DrawBorders();
            DrawBlockers();
            // DrawBorders2 runs after DrawBlockers. In a deferred batch, later calls are painted
            // over earlier ones, so the inner border fill covers any part of a blocker that
            // reaches past the arena edge.
            DrawBorders2();

            // Level 0 is the level with the "SELECT A LEVEL" heading, and only that level gets the
            // title art.
            if (global.level_num == 0)
                DrawLevelTitle();

            DrawUpperParticles();
            DrawItems();
            // The batch must end before the target is switched. A deferred batch only submits its
            // sprites at End, so switching first would send them to the wrong target.
            sprite_batch.End();
            graphics.GraphicsDevice.SetRenderTarget(null);
            RenderNormalMap();

            // This batch draws to the back buffer, which RenderNormalMap left bound through
            // SetRenderTarget(null). Order sets the stacking: enemy rings under enemies, enemies
            // under players, then HUD, flash and pause UI on top of everything.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            DrawEnemyRings();
            DrawEnemies();
            DrawPlayers();
            DrawUITop();
            DrawFlash();
            DrawUIPause();
            sprite_batch.End();

            base.Draw(game_time);
        }
        #endregion

        
        /// <summary>
        /// The screen distance at which DrawItems places the arrows for off-screen dots.
        /// far_dist_sq must stay equal to its square (320 × 320 = 102400), because DrawItems
        /// compares squared lengths against far_dist_sq and then scales by far_dist.
        /// </summary>
        public float far_dist = 320.0f;
        public float far_dist_sq = 102400.0f;//320.0f * 320.0f;

        /// <summary>
        /// Builds the distortion map and composites the scene. normal_target is cleared to
        /// transparent first, so pixels that no normal sprite touches hold transparent black. The
        /// scene is then drawn through refraction_effect. The effect can sample normal_target from
        /// slot 1 and NORMAL_RINGS2 from slot 2, while SpriteBatch binds the drawn texture,
        /// refraction_target, to slot 0.
        /// </summary>
        public void RenderNormalMap()
        {

            this.graphics.GraphicsDevice.SetRenderTarget(this.normal_target);
            this.graphics.GraphicsDevice.Clear(Color.Transparent);
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            DrawNormalMaps();

            sprite_batch.End();
            this.graphics.GraphicsDevice.SetRenderTarget(null);

            // These are bound only after SetRenderTarget(null): a render target cannot be set as a
            // texture while it is still the active target.
            graphics.GraphicsDevice.Textures[1] = normal_target;
            graphics.GraphicsDevice.Textures[2] = textures[(int)TextureList.NORMAL_RINGS2];

            // Opaque blending makes the composite fully replace what is in the back buffer. The
            // destination rectangle is the back buffer size, so the viewport-sized refraction
            // target fills the whole screen.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, null, null, null, refraction_effect);
            // Queues the full-screen sprite once for each pass of the current technique; a
            // one-pass technique gives one quad.
            foreach (EffectPass pass in this.refraction_effect.CurrentTechnique.Passes) {
                this.sprite_batch.Draw(this.refraction_target, new Rectangle(0, 0, this.graphics.GraphicsDevice.PresentationParameters.BackBufferWidth, this.graphics.GraphicsDevice.PresentationParameters.BackBufferHeight), Color.White);
            }

            sprite_batch.End();

        }

        /// <summary>
        /// Draws the live particles of the normal_render and normal_render2 pools, then the normal
        /// textures of live items, into normal_target. Nothing drawn here reaches the screen
        /// directly; it only feeds the refraction effect. A particle created in these pools, such
        /// as the normal_render2 burst in DotExplosion, therefore shows up only as distortion of
        /// the scene.
        /// </summary>
        public void DrawNormalMaps()
        {

            // Both normal pools use each particle's own color and apply none of the 0..2 life
            // fading that DrawWater applies.
            for (int i = 0; i < particle_manager[(int)ParticleType.normal_render].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.normal_render].particle[i].alive)
                {
                    sprite_batch.Draw(
                        this.textures[particle_manager[(int)ParticleType.normal_render].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.normal_render].particle[i].position),
                        null,
                        particle_manager[(int)ParticleType.normal_render].particle[i].color,
                        particle_manager[(int)ParticleType.normal_render].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.normal_render].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.normal_render].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            for (int i = 0; i < particle_manager[(int)ParticleType.normal_render2].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.normal_render2].particle[i].alive)
                {
                    sprite_batch.Draw(
                        this.textures[particle_manager[(int)ParticleType.normal_render2].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.normal_render2].particle[i].position),
                        null,
                        particle_manager[(int)ParticleType.normal_render2].particle[i].color,
                        particle_manager[(int)ParticleType.normal_render2].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.normal_render2].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.normal_render2].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            // dim_white stays white in RGB; each item changes only its alpha byte.
            Color dim_white = Color.White;

            // items
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                // A texture_normal of -1 marks an item with no normal texture. The check skips
                // such items before textures is indexed with it.
                if (item_manager.item[i].alive && item_manager.item[i].texture_normal > -1)
                {
                    // alpha and alpha2 multiply and are capped at 255 before the byte cast. For
                    // example, alpha 0.8 and alpha2 0.5 give 0.4 × 255 = 102.
                    dim_white.A = (byte)Math.Min(255f, item_manager.item[i].alpha * item_manager.item[i].alpha2 * 255f);
                    sprite_batch.Draw(this.textures[item_manager.item[i].texture_normal],
                        global.PositionTransform(item_manager.item[i].position),
                        null,
                        dim_white,
                        item_manager.item[i].rotation,
                        texture_centers[item_manager.item[i].texture_normal],
                        global.ScaleTransform(item_manager.item[i].scale2),
                        SpriteEffects.None,
                        0f);
                }
            }
        } // end DrawNormalMaps()

        /// <summary>
        /// Draws the glow_dot particles that WaterUpdate spawns. A particle's alpha works as a life
        /// value from 0 to 2: up to 1 the sprite fades in, from 1 to 2 it fades out, and above 2
        /// the particle is destroyed here, during drawing. This method therefore also frees pool
        /// slots.
        /// </summary>
        public void DrawWater()
        {
            Color c;
            for (int i = 0; i < particle_manager[(int)ParticleType.glow_dot].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.glow_dot].particle[i].alive)
                {
                    // c is a copy of the particle's color, and only its alpha is overwritten
                    // below.
                    c = particle_manager[(int)ParticleType.glow_dot].particle[i].color;
                    if (particle_manager[(int)ParticleType.glow_dot].particle[i].alpha > 1f)
                    {
                        if (particle_manager[(int)ParticleType.glow_dot].particle[i].alpha > 2f)
                        {
                            particle_manager[(int)ParticleType.glow_dot].particle[i].Destroy();
                            continue;
                        }
                        else
                        {
                            // Fade-out half, peaking at 180 when alpha is 1. With alpha 1.5 and
                            // morph 1, A = 180 × 0.5 = 90.
                            c.A = (byte)(180f * ((2f - particle_manager[(int)ParticleType.glow_dot].particle[i].alpha) * particle_manager[(int)ParticleType.glow_dot].particle[i].morph));
                        }
                    }
                    else
                    {
                        // Fade-in half. With alpha 0.25 and morph 0.8, A = 180 × 0.2 = 36.
                        c.A = (byte)(180f * (particle_manager[(int)ParticleType.glow_dot].particle[i].alpha * particle_manager[(int)ParticleType.glow_dot].particle[i].morph));
                    }

                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.glow_dot].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.glow_dot].particle[i].position),
                        null,
                        c,
                        particle_manager[(int)ParticleType.glow_dot].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.glow_dot].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.glow_dot].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }
        }

        /// <summary>
        /// Uses its own Additive batch, so callers must call it outside any open batch. The clear
        /// color is halfway between C_friendly2 and C_friendly1. BG_FILL2 is drawn at SCREEN_CENTER
        /// with a fixed 1.25 scale and without PositionTransform or ScaleTransform.
        /// </summary>
        public void DrawBGColorsMenu()
        {
            base.GraphicsDevice.Clear(
                Color.Lerp(global.C_friendly2, global.C_friendly1, 0.5f));

            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            Color c = global.C_friendly1;
            // Under Additive blending, an alpha of 250 scales how much C_friendly1 is added on top
            // of the clear color.
            c.A = 250;
            Vector2 scale = Vector2.UnitX * 1.25f + Vector2.UnitY * 1.25f;

            this.sprite_batch.Draw(this.textures[(int)TextureList.BG_FILL2],
                Global.SCREEN_CENTER,
                null,
                c,
                0f,
                this.texture_centers[(int)TextureList.BG_FILL2],
                scale,
                SpriteEffects.None,
                0f
                );


            sprite_batch.End();
        }


        /// <summary>
        /// Paints the arena background in layers. It clears to C_friendly2, since Lerp with 0
        /// returns its first argument. It then draws a halo around each blocker in a color 10%
        /// toward C_friendly1, and a second pass in C_friendly2 with less padding that covers the
        /// inside of each halo and leaves a ring. Last, BG_FILL1 is added over the arena with
        /// additive blending. The method opens and closes its own batches, so GameplayDraw calls it
        /// before its own Begin.
        /// </summary>
        public void DrawBGColors()
        {

            base.GraphicsDevice.Clear(
                Color.Lerp(global.C_friendly2, global.C_friendly1, 0.0f));

            // pulse_out stays within 0..1, so pos_scale swings 0.8..1.0 while neg_scale moves the
            // opposite way, 1.2..1.0. Halos grow while the inner cover shrinks, and the ring
            // breathes. For a plain circle the ring is 0.4 × 1.2 − 0.2 × 0.8 = 0.32 at pulse_out
            // 0, and 0.4 − 0.2 = 0.2 at pulse_out 1.
            float pos_scale = 0.8f + 0.2f * pulse_out;
            float neg_scale = 1.2f - 0.2f * pulse_out;

            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Halo color is 10% of the way from the background toward C_friendly1, so halos show
            // only faintly against the clear color.
            Color subtle_color = Color.Lerp(global.C_friendly2, global.C_friendly1, 0.1f);

            for (int i = 0; i < BlockerManager.MAX_BLOCKERS; i++)
            {
                if (blocker_manager.blocker[i].alive)
                {
                    switch (blocker_manager.blocker[i].type)
                    {
                        case BlockerType.CIRCLE:
                            // Non-enemy circles get 0.4 × neg_scale added to their scale and enemy
                            // circles only 0.2 × neg_scale. Enemy circles also have no cover in
                            // the second pass, so their halo stays a filled disc.
                            if (!blocker_manager.blocker[i].enemy)
                            {
                                sprite_batch.Draw(
                                this.textures[(int)TextureList.CIRCLE_HI],
                                global.PositionTransform(blocker_manager.blocker[i].position),
                                null,
                                subtle_color,
                                0f,
                                texture_centers[(int)TextureList.GRADIENT_CIRCLE_HI],
                                global.ScaleTransform(blocker_manager.blocker[i].scale + 0.4f * neg_scale * Vector2.One),
                                SpriteEffects.None,
                                0f);
                            }
                            else
                            {
                                sprite_batch.Draw(
                                this.textures[(int)TextureList.CIRCLE_HI],
                                global.PositionTransform(blocker_manager.blocker[i].position),
                                null,
                                subtle_color,
                                0f,
                                texture_centers[(int)TextureList.GRADIENT_CIRCLE_HI],
                                global.ScaleTransform(blocker_manager.blocker[i].scale + 0.2f * neg_scale * Vector2.One),
                                SpriteEffects.None,
                                0f);
                            }
                            break;

                        case BlockerType.BOX:
                            // Boxes are padded along one axis only. A horizontal box grows in Y by
                            // 1.6 × neg_scale and keeps its X scale; a vertical box grows in X
                            // instead.
                            if (blocker_manager.blocker[i].horizontal)
                            {
                                sprite_batch.Draw(
                                    this.textures[(int)TextureList.BOX],
                                    this.global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    subtle_color,
                                    0f,
                                    this.texture_centers[(int)TextureList.BOX],
                                    global.ScaleTransform(
                                        blocker_manager.blocker[i].scale + Vector2.UnitY * 1.6f * neg_scale),
                                    SpriteEffects.None,
                                    0f);
                            }
                            else
                            {
                                sprite_batch.Draw(
                                    this.textures[(int)TextureList.BOX],
                                    this.global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    subtle_color,
                                    0f,
                                    this.texture_centers[(int)TextureList.BOX],
                                    global.ScaleTransform(
                                        blocker_manager.blocker[i].scale + Vector2.UnitX * 1.6f * neg_scale),
                                    SpriteEffects.None,
                                    0f);
                            }
                            break;

                        // Decoration shapes get only this halo. The second pass has no DECO cases
                        // and DrawBlockers draws none, so a DECO_CIRCLE or DECO_BOX shows only as
                        // a soft filled shape.
                        case BlockerType.DECO_CIRCLE:
                            sprite_batch.Draw(
                                this.textures[(int)TextureList.CIRCLE_HI],
                                global.PositionTransform(blocker_manager.blocker[i].position),
                                null,
                                subtle_color,
                                0f,
                                texture_centers[(int)TextureList.GRADIENT_CIRCLE_HI],
                                global.ScaleTransform(blocker_manager.blocker[i].scale + 0.2f * neg_scale * Vector2.One),
                                SpriteEffects.None,
                                0f);
                            break;

                        case BlockerType.DECO_BOX:
                            sprite_batch.Draw(
                                    this.textures[(int)TextureList.BOX],
                                    this.global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    subtle_color,
                                    0f,
                                    this.texture_centers[(int)TextureList.BOX],
                                    global.ScaleTransform(
                                        blocker_manager.blocker[i].scale + Vector2.One * 0.8f * neg_scale),
                                    SpriteEffects.None,
                                    0f);
                            break;
                    }
                }
            }

            // The second pass color equals the clear color, so these shapes cover the middle of
            // each halo and leave a ring.
            subtle_color = Color.Lerp(global.C_friendly2, global.C_friendly1, 0.0f);
            for (int i = 0; i < BlockerManager.MAX_BLOCKERS; i++)
            {
                if (blocker_manager.blocker[i].alive)
                {
                    switch (blocker_manager.blocker[i].type)
                    {
                        case BlockerType.CIRCLE:
                            // Only non-enemy circles are covered. Their cover is 0.2 × pos_scale
                            // larger than the blocker, against the halo's 0.4 × neg_scale.
                            if (!blocker_manager.blocker[i].enemy)
                            {
                                sprite_batch.Draw(
                                this.textures[(int)TextureList.CIRCLE_HI],
                                global.PositionTransform(blocker_manager.blocker[i].position),
                                null,
                                subtle_color,
                                0f,
                                texture_centers[(int)TextureList.GRADIENT_CIRCLE_HI],
                                global.ScaleTransform(blocker_manager.blocker[i].scale + 0.2f * pos_scale * Vector2.One),
                                SpriteEffects.None,
                                0f);


                            }
                            break;

                        case BlockerType.BOX:
                            // Box covers also grow only along the same axis as their halo, by 0.8
                            // × pos_scale against the halo's 1.6 × neg_scale, which leaves a band
                            // on the two long sides.
                            if (blocker_manager.blocker[i].horizontal)
                            {
                                sprite_batch.Draw(
                                    this.textures[(int)TextureList.BOX],
                                    this.global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    subtle_color,
                                    0f,
                                    this.texture_centers[(int)TextureList.BOX],
                                    global.ScaleTransform(
                                        blocker_manager.blocker[i].scale + Vector2.UnitY * 0.8f * pos_scale),
                                    SpriteEffects.None,
                                    0f);
                            }
                            else
                            {
                                sprite_batch.Draw(
                                    this.textures[(int)TextureList.BOX],
                                    this.global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    subtle_color,
                                    0f,
                                    this.texture_centers[(int)TextureList.BOX],
                                    global.ScaleTransform(
                                        blocker_manager.blocker[i].scale + Vector2.UnitX * 0.8f * pos_scale),
                                    SpriteEffects.None,
                                    0f);
                            }
                            break; 
                    }
                }
            }

            sprite_batch.End();

            // A new batch is needed for the fill: a batch's blend state is fixed at Begin, so
            // switching from NonPremultiplied to Additive requires End and a fresh Begin.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            Color c = global.C_friendly1;
            // Evaluates to 150.
            c.A = (byte)(255f * 150f / 255f);

            // The scale is the arena size over 1024 on each axis. A 2048 × 1536 arena gives (2,
            // 1.5).
            Vector2 scale = Vector2.UnitX * (global.arena_width / 1024f) + Vector2.UnitY * (global.arena_height / 1024f);

            this.sprite_batch.Draw(this.textures[(int)TextureList.BG_FILL1],
                global.PositionTransform(Global.ARENA_CENTER),
                null,
                c,
                0f,
                this.texture_centers[(int)TextureList.BG_FILL1],
                global.ScaleTransform(scale),
                SpriteEffects.None,
                0f
                );


            sprite_batch.End();

        }




        /// <summary>
        /// EDGE is the scale step by which DrawBlockers shrinks the inner shapes. EDGE_2 = 0.025 ×
        /// 512 = 12.8 is the matching width that DrawBorders2 uses for borders. EDGE_2 reads EDGE
        /// during type initialization, and static initializers run in declaration order, so EDGE
        /// must stay above it. Assigning EDGE later does not change EDGE_2.
        /// </summary>
        public static float EDGE = 0.025f;
        public static float EDGE_2 = EDGE * 512f;

        /// <summary>
        /// Draws the title art and the "SELECT A LEVEL" caption through global.sprite_batch, which
        /// LoadContent sets to this same sprite_batch, so it must run inside GameplayDraw's open
        /// batch. pos lies 180 units below the point half an arena height above ARENA_CENTER. Each
        /// element is drawn twice, a shadow first and then the main copy.
        /// </summary>
        public void DrawLevelTitle()
        {
            Vector2 pos = Global.ARENA_CENTER - Vector2.UnitY * (global.arena_height / 2f - 180f);
            Color c;

            c = global.C_friendly2;
            // The shadow copy is offset 4 units right and down in C_friendly2 and drawn first, so
            // the main copy covers all of it except the offset edge.
            this.global.sprite_batch.Draw(this.global.textures[(int)TextureList.FLUID_TITLE2], this.global.PositionTransform(pos + Vector2.One * 4f), null, c, 0f, this.global.texture_centers[(int)TextureList.FLUID_TITLE2], this.global.ScaleTransform(1f), SpriteEffects.None, 0f);

            c = global.C_friendly0;
            this.global.sprite_batch.Draw(this.global.textures[(int)TextureList.FLUID_TITLE2], this.global.PositionTransform(pos), null, c, 0f, this.global.texture_centers[(int)TextureList.FLUID_TITLE2], this.global.ScaleTransform(1f), SpriteEffects.None, 0f);

            c = global.C_friendly1;
            // TITLE1 is drawn over the TITLE2 body in C_friendly1, using the same position and
            // scale so the layers line up.
            this.global.sprite_batch.Draw(this.global.textures[(int)TextureList.FLUID_TITLE1], this.global.PositionTransform(pos), null, c, 0f, this.global.texture_centers[(int)TextureList.FLUID_TITLE1], this.global.ScaleTransform(1f), SpriteEffects.None, 0f);

            c = global.C_friendly0;
            // Alpha pulses at twice the pulse rate, between 0.2 and 1.0 of 255, that is 51 to 255.
            // Math.Sin returns double, so the whole product is cast to byte.
            c.A = (byte)(255f * (0.6f + 0.4f * Math.Sin(pulse*2)));
            this.global.sprite_batch.Draw(
                this.global.textures[(int)TextureList.FLUID_TITLE3], this.global.PositionTransform(pos), 
                null, 
                c, 
                0f,
                this.global.texture_centers[(int)TextureList.FLUID_TITLE3],
                this.global.ScaleTransform(1f),
                SpriteEffects.None, 0f);

            // The caption sits 380 units below the same top reference and has a 3-unit shadow. The
            // last argument is an alpha in byte range, 0..255, not a 0..1 factor.
            this.DrawStringLarge("SELECT A LEVEL", this.global.PositionTransform(Global.ARENA_CENTER - Vector2.UnitY * (global.arena_height / 2f - 380f) + Vector2.One * 3f), this.global.ScaleTransform(1.5f), StringOffset.CENTER, global.C_friendly2, 255f);
            this.DrawStringLarge("SELECT A LEVEL", this.global.PositionTransform(Global.ARENA_CENTER - Vector2.UnitY * (global.arena_height / 2f - 380f)), this.global.ScaleTransform(1.5f), StringOffset.CENTER, global.C_friendly0, 255f);
        }

        /// <summary>
        /// Draws a full-screen white overlay whose alpha is 255 × bg_fill_flash. BackgroundUpdate
        /// lowers bg_fill_flash by 0.02 per update, so a flash set to 1 fades out over 50 updates.
        /// The overlay is placed in screen space at SCREEN_CENTER with scale SCREEN_CENTER / 64,
        /// bypassing PositionTransform. Both draw paths call it near the end of an open batch, so
        /// it covers the scene.
        /// </summary>
        public void DrawFlash()
        {

            if (global.bg_fill_flash > 0f)
            {
                Color c = global.C_white;
                c.A = (byte)(255f * global.bg_fill_flash);

                sprite_batch.Draw(this.textures[(int)TextureList.BOX],
                    Global.SCREEN_CENTER,
                    null,
                    c,
                    0f,
                    this.texture_centers[(int)TextureList.BOX],
                    Global.SCREEN_CENTER / 64f,
                    SpriteEffects.None,
                    0f
                    );

            }
        }

        /// <summary>
        /// Builds each live, non-warping player from up to eight sprites: an outer glow, an
        /// optional spread layer, two body layers, two trailing soft circles and a pair of soft
        /// circles ahead. Every size is derived from the player's Vector2 scale. The body layers
        /// use 0.95 + 0.05 × sin(pulse), which keeps them between 90% and 100% of their base size.
        /// </summary>
        private void DrawPlayers()
        {
            Color c;
            Vector2 dvec = Vector2.Zero;
            Vector2 scale_tmp = Vector2.Zero;
            float wiggle_squint;
            for (int i = 0; i < player_manager.num_players; i++)
            {
                if (player_manager.player[i].alive && !player_manager.player[i].warping)
                {
                    // main fin
                    c = Color.Lerp(global.C_friendly1, global.C_dot0, player_manager.player[i].pickup_flash);

                    // Alpha above 1 is capped at 255 before the byte cast.
                    c.A = (byte)Math.Min(255f, player_manager.player[i].alpha * 255f);
                    sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_CIRCLE],
                        global.PositionTransform(player_manager.player[i].position),
                        null,
                        c,
                        player_manager.player[i].rotation,
                        texture_centers[(int)TextureList.GRADIENT_CIRCLE],
                        global.ScaleTransform(player_manager.player[i].scale * 1.2f * (0.95f + (float)Math.Sin(player_manager.player[i].pulse) * 0.05f)),
                        SpriteEffects.None,
                        0f);

                    // Body color for the layers that follow. pickup_flash moves it from
                    // C_friendly2 toward C_friendly1, and it keeps the player's alpha.
                    c = Color.Lerp(global.C_friendly2, global.C_friendly1, player_manager.player[i].pickup_flash);
                    c.A = (byte)Math.Min(255f, player_manager.player[i].alpha * 255f);

                    // spread fins
                    if (global.player_fade > 0f)
                    {
                        // The spread layer grows with player_fade, from 0.2 up to 0.48 times the
                        // player scale at fade 1. It is turned DEGREES_15 off the heading plus
                        // half the wiggle.
                        scale_tmp = player_manager.player[i].scale * (0.2f + global.player_fade * 0.28f);
                        sprite_batch.Draw(this.textures[(int)TextureList.BLOWFISH2],
                            global.PositionTransform(player_manager.player[i].position),
                            null,
                            c,
                            player_manager.player[i].rotation + Global.DEGREES_15 + player_manager.player[i].wiggle_out * 0.5f,
                            texture_centers[(int)TextureList.BLOWFISH2],
                            this.global.ScaleTransform(scale_tmp * (0.975f + (float)Math.Sin(player_manager.player[i].pulse) * 0.025f)),
                            SpriteEffects.None,
                            0f);
                    }

                    sprite_batch.Draw(this.textures[(int)TextureList.BLOWFISH1],
                        global.PositionTransform(player_manager.player[i].position),
                        null,
                        c,
                        player_manager.player[i].rotation + player_manager.player[i].wiggle_out * 0.5f,
                        texture_centers[(int)TextureList.BLOWFISH1],
                        global.ScaleTransform(player_manager.player[i].scale * 0.765f * (0.95f + (float)Math.Sin(player_manager.player[i].pulse) * 0.05f)),
                        SpriteEffects.None,
                        0f);

                    sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_CIRCLE],
                        global.PositionTransform(player_manager.player[i].position),
                        null,
                        c,
                        player_manager.player[i].rotation,
                        texture_centers[(int)TextureList.GRADIENT_CIRCLE],
                        global.ScaleTransform(player_manager.player[i].scale * 1.02f * (0.95f + (float)Math.Sin(player_manager.player[i].pulse) * 0.05f)),
                        SpriteEffects.None,
                        0f);

                    // Rotation + Pi points behind the heading. The first trailing circle sits 32 ×
                    // scale back along the wiggle_out angle. The second adds a further 20 × scale
                    // along wiggle_out2, so the two angles chain like segments. X is squashed to
                    // 0.7 and then 0.4 of the 0.4 × scale size.
                    dvec = global.AngleToVector(player_manager.player[i].rotation + MathHelper.Pi + player_manager.player[i].wiggle_out) * (player_manager.player[i].scale * 32f);
                    scale_tmp = player_manager.player[i].scale * 0.4f;
                    scale_tmp.X *= 0.7f;
                    sprite_batch.Draw(textures[(int)TextureList.CIRCLE_SOFT],
                        global.PositionTransform(player_manager.player[i].position + dvec),
                        null,
                        c,
                        player_manager.player[i].rotation + player_manager.player[i].wiggle_out,
                        this.texture_centers[(int)TextureList.CIRCLE_SOFT],
                        global.ScaleTransform(scale_tmp),
                        SpriteEffects.None,
                        0f);

                    dvec += global.AngleToVector(player_manager.player[i].rotation + MathHelper.Pi + player_manager.player[i].wiggle_out2) * (player_manager.player[i].scale * 20f);
                    scale_tmp = player_manager.player[i].scale * 0.4f;
                    scale_tmp.X *= 0.4f;
                    sprite_batch.Draw(this.textures[(int)TextureList.CIRCLE_SOFT],
                        global.PositionTransform(player_manager.player[i].position + dvec),
                        null,
                        c,
                        player_manager.player[i].rotation + player_manager.player[i].wiggle_out2,
                        this.texture_centers[(int)TextureList.CIRCLE_SOFT],
                        global.ScaleTransform(scale_tmp),
                        SpriteEffects.None,
                        0f);

                    // wiggle_squint ties the front pair's turning to speed_squint. At speed_squint
                    // 0 they do not turn with the wiggle, and they also collapse in Y, because Y
                    // is multiplied by blink_fade × speed_squint × 1.2. blink_fade 0 flattens them
                    // in the same way.
                    wiggle_squint = player_manager.player[i].wiggle_out *
                        (0.4f * player_manager.player[i].speed_squint);
                    // The pair sits DEGREES_30 to either side of the heading at 35.23 × scale. Its
                    // size shrinks by up to 30% as player_fade approaches 1, and it is stretched
                    // 1.5 times in X.
                    dvec = global.AngleToVector(player_manager.player[i].rotation + Global.DEGREES_30 + wiggle_squint) * (player_manager.player[i].scale * 35.23f);
                    scale_tmp = player_manager.player[i].scale * 0.2f * (1f - global.player_fade * 0.3f);
                    scale_tmp.X *= 1.5f;
                    scale_tmp.Y *= (player_manager.player[i].blink_fade * player_manager.player[i].speed_squint * 1.2f);
                    // The color switches to C_dot1, shifting toward C_dot0 with pickup_flash. The
                    // second circle of the pair reuses c and scale_tmp; only its offset and
                    // rotation are mirrored.
                    c = Color.Lerp(global.C_dot1, global.C_dot0, player_manager.player[i].pickup_flash);
                    c.A = (byte)Math.Min(255f, player_manager.player[i].alpha * 255f);
                    sprite_batch.Draw(this.textures[(int)TextureList.CIRCLE_SOFT],
                        global.PositionTransform(player_manager.player[i].position + dvec),
                        null,
                        c,
                        player_manager.player[i].rotation + MathHelper.PiOver4 + wiggle_squint,
                        this.texture_centers[(int)TextureList.CIRCLE_SOFT],
                        global.ScaleTransform(scale_tmp),
                        SpriteEffects.None,
                        0f);

                    dvec = global.AngleToVector(player_manager.player[i].rotation - Global.DEGREES_30 + wiggle_squint) * (player_manager.player[i].scale * 35.23f);
                    sprite_batch.Draw(this.textures[(int)TextureList.CIRCLE_SOFT],
                        global.PositionTransform(player_manager.player[i].position + dvec),
                        null,
                        c,
                        player_manager.player[i].rotation - MathHelper.PiOver4 + wiggle_squint,
                        this.texture_centers[(int)TextureList.CIRCLE_SOFT],
                        global.ScaleTransform(scale_tmp),
                        SpriteEffects.None,
                        0f);
                }
            }
        }

        /// <summary>
        /// Draws rings only for enemies whose alpha is above 0.5, mapping the upper half of alpha
        /// to 0..220. Alpha 0.75 gives 0.25 × 2 × 220 = 110, and alpha 1 gives 220. Each ring uses
        /// the enemy's own color at 1.9 times its scale.
        /// </summary>
        private void DrawEnemyRings()
        {
            Color c;
            for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
            {
                if (enemy_manager.enemy[i].alive && enemy_manager.enemy[i].alpha > 0.5f)
                {
                    c = enemy_manager.enemy[i].color;
                    c.A = (byte)((enemy_manager.enemy[i].alpha - 0.5f) * 2f * 220f);
                    sprite_batch.Draw(this.textures[(int)TextureList.RAY_BG], global.PositionTransform(enemy_manager.enemy[i].position), null, c, enemy_manager.enemy[i].rotation, texture_centers[(int)TextureList.RAY_BG], global.ScaleTransform(enemy_manager.enemy[i].scale * 1.9f), SpriteEffects.None, 0f);
                }
            }
        }

        /// <summary>
        /// Uses the same alpha mapping but onto 0..255: alpha 0.75 gives 127 after truncation.
        /// Every body shares C_enemy2, which SetLevelColors sets, and is drawn at 3 times the enemy
        /// scale. These are drawn after the rings, so bodies cover the centers of their rays.
        /// </summary>
        private void DrawEnemies()
        {
            Color c = global.C_enemy2;
            for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
            {
                if (enemy_manager.enemy[i].alive && enemy_manager.enemy[i].alpha > 0.5f)
                {
                    c.A = (byte)((enemy_manager.enemy[i].alpha - 0.5f) * 2f * 255f);

                    sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_CIRCLE_DOUBLE], global.PositionTransform(enemy_manager.enemy[i].position), null, c, enemy_manager.enemy[i].rotation,
                        texture_centers[(int)TextureList.GRADIENT_CIRCLE_DOUBLE], global.ScaleTransform(enemy_manager.enemy[i].scale * 3f), SpriteEffects.None, 0f);
                }
            }
        }

        /// <summary>
        /// Draws seven particle pools in a fixed order, later pools on top. The first three use the
        /// same 0..2 life scheme as DrawWater, with a peak of 255. Below alpha 1 the particle keeps
        /// its stored color alpha, from 1 to 2 it fades out, and above 2 it is destroyed here.
        /// </summary>
        private void DrawUpperParticles()
        {
            Color c;
            for (int i = 0; i < particle_manager[(int)ParticleType.upper_dust].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.upper_dust].particle[i].alive)
                {
                    c = particle_manager[(int)ParticleType.upper_dust].particle[i].color;
                    if (particle_manager[(int)ParticleType.upper_dust].particle[i].alpha > 1.0f)
                    {
                        if (particle_manager[(int)ParticleType.upper_dust].particle[i].alpha > 2f)
                        {
                            particle_manager[(int)ParticleType.upper_dust].particle[i].Destroy();
                            continue;
                        }
                        else
                        {
                            // Alpha 1.25 gives 255 × 0.75 = 191.
                            c.A = (byte)(255f * (2f - particle_manager[(int)ParticleType.upper_dust].particle[i].alpha));
                        }
                    }

                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.upper_dust].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.upper_dust].particle[i].position),
                        null,
                        c,
                        particle_manager[(int)ParticleType.upper_dust].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.upper_dust].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.upper_dust].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            for (int i = 0; i < particle_manager[(int)ParticleType.rising_dust].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.rising_dust].particle[i].alive)
                {
                    c = particle_manager[(int)ParticleType.rising_dust].particle[i].color;
                    if (particle_manager[(int)ParticleType.rising_dust].particle[i].alpha > 1.0f)
                    {
                        if (particle_manager[(int)ParticleType.rising_dust].particle[i].alpha > 2f)
                        {
                            particle_manager[(int)ParticleType.rising_dust].particle[i].Destroy();
                            continue;
                        }
                        else
                        {
                            c.A = (byte)(255f * (2f - particle_manager[(int)ParticleType.rising_dust].particle[i].alpha));
                        }
                    }

                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.rising_dust].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.rising_dust].particle[i].position),
                        null,
                        c,
                        particle_manager[(int)ParticleType.rising_dust].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.rising_dust].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.rising_dust].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            for (int i = 0; i < particle_manager[(int)ParticleType.damage_dot].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.damage_dot].particle[i].alive)
                {
                    c = particle_manager[(int)ParticleType.damage_dot].particle[i].color;
                    if (particle_manager[(int)ParticleType.damage_dot].particle[i].alpha > 1.0f)
                    {
                        if (particle_manager[(int)ParticleType.damage_dot].particle[i].alpha > 2f)
                        {
                            particle_manager[(int)ParticleType.damage_dot].particle[i].Destroy();
                            continue;
                        }
                        else
                        {
                            c.A = (byte)(255f * (2f - particle_manager[(int)ParticleType.damage_dot].particle[i].alpha));
                        }
                    }
                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.damage_dot].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.damage_dot].particle[i].position),
                        null,
                        c,
                        particle_manager[(int)ParticleType.damage_dot].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.damage_dot].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.damage_dot].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            // edge_particle, fleck, pickup and spark particles are drawn with their stored color
            // as it is; this method applies no fade or removal to them.
            for (int i = 0; i < particle_manager[(int)ParticleType.edge_particle].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.edge_particle].particle[i].alive)
                {
                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.edge_particle].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.edge_particle].particle[i].position),
                        null,
                        particle_manager[(int)ParticleType.edge_particle].particle[i].color,
                        particle_manager[(int)ParticleType.edge_particle].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.edge_particle].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.edge_particle].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            for (int i = 0; i < particle_manager[(int)ParticleType.fleck].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.fleck].particle[i].alive)
                {
                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.fleck].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.fleck].particle[i].position),
                        null,
                        particle_manager[(int)ParticleType.fleck].particle[i].color,
                        particle_manager[(int)ParticleType.fleck].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.fleck].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.fleck].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            for (int i = 0; i < particle_manager[(int)ParticleType.pickup].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.pickup].particle[i].alive)
                {
                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.pickup].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.pickup].particle[i].position),
                        null,
                        particle_manager[(int)ParticleType.pickup].particle[i].color,
                        particle_manager[(int)ParticleType.pickup].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.pickup].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.pickup].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }

            for (int i = 0; i < particle_manager[(int)ParticleType.spark].MAX_PARTICLES; i++)
            {
                if (particle_manager[(int)ParticleType.spark].particle[i].alive)
                {
                    sprite_batch.Draw(this.textures[particle_manager[(int)ParticleType.spark].texture_index],
                        global.PositionTransform(particle_manager[(int)ParticleType.spark].particle[i].position),
                        null,
                        particle_manager[(int)ParticleType.spark].particle[i].color,
                        particle_manager[(int)ParticleType.spark].particle[i].rotation,
                        texture_centers[particle_manager[(int)ParticleType.spark].texture_index],
                        global.ScaleTransform(particle_manager[(int)ParticleType.spark].particle[i].scale),
                        SpriteEffects.None,
                        0f);
                }
            }
        }

        /// <summary>
        /// ui_manager[0] holds the title, loading, saving and pause elements created in
        /// EvadeGame.cs.
        /// </summary>
        private void DrawUIPause()
        {
            this.ui_manager[0].Draw();
        }


        /// <summary>
        /// ui_manager[1] holds the in-level HUD, such as the timer, counter, medal and completion
        /// panels.
        /// </summary>
        private void DrawUITop()
        {
            this.ui_manager[1].Draw();
        }

        /// <summary>
        /// Makes two passes over all blockers. The first draws each shape at full size in the
        /// outline color; the second redraws it in C_friendly2 slightly smaller, so only a thin rim
        /// of the first color shows. Circles flagged as enemy get ray sprites in the first pass and
        /// a large gradient glow in the second. DECO types have no case here.
        /// </summary>
        private void DrawBlockers()
        {
            // When end_level is set, the outline color is a random blend between C_dot1 and
            // C_dot0, picked once per call. All outlines therefore change color together from
            // frame to frame.
            Color pale_star_circle = global.end_level ? Color.Lerp(global.C_dot1, global.C_dot0, global.RandomRange(0, 1f)) :
                global.C_friendly1;



            for (int i = 0; i < BlockerManager.MAX_BLOCKERS; i++)
            {
                if (blocker_manager.blocker[i].alive)
                {
                    switch (blocker_manager.blocker[i].type)
                    {
                        case BlockerType.CIRCLE:
                            if (blocker_manager.blocker[i].enemy)
                            {
                                // Size picks the ray texture. Below 110 it uses RAY_FG turned by
                                // −2 × pulse_out; otherwise RAY_FG2 turned by pulse_out. pulse_out
                                // stays within 0..1, so the rays sway back and forth over 2 or 1
                                // radians instead of spinning.
                                int texture_i = blocker_manager.blocker[i].size < 110f ? (int)TextureList.RAY_FG : (int)TextureList.RAY_FG2;
                                float r = texture_i == (int)TextureList.RAY_FG ? global.game.pulse_out * -2 : global.game.pulse_out;
                                sprite_batch.Draw(this.textures[texture_i],
                                    global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    blocker_manager.blocker[i].color,
                                    r,
                                    texture_centers[texture_i],
                                    global.ScaleTransform(blocker_manager.blocker[i].scale),
                                    SpriteEffects.None,
                                    0f);
                            }
                            else
                            {
                                sprite_batch.Draw(this.textures[(int)TextureList.CIRCLE_HI],
                                    global.PositionTransform(blocker_manager.blocker[i].position),
                                    null,
                                    pale_star_circle,
                                    0f,
                                    texture_centers[(int)TextureList.CIRCLE_HI],
                                    global.ScaleTransform(blocker_manager.blocker[i].scale),
                                    SpriteEffects.None,
                                    0f);
                            }
                            break;
                        case BlockerType.BOX:
                            sprite_batch.Draw(this.textures[(int)TextureList.BOX],
                                global.PositionTransform(blocker_manager.blocker[i].position),
                                null,
                                pale_star_circle,
                                0f,
                                texture_centers[(int)TextureList.BOX],
                                global.ScaleTransform(blocker_manager.blocker[i].scale),
                                SpriteEffects.None,
                                0f);
                            break;
                        case BlockerType.CORNER:
                            sprite_batch.Draw(this.textures[(int)TextureList.CORNER_HI],
                                global.PositionTransform(blocker_manager.blocker[i].position),
                                null,
                                pale_star_circle,
                                blocker_manager.blocker[i].sprite_rotation,
                                texture_centers[(int)TextureList.CORNER_HI],
                                global.ScaleTransform(blocker_manager.blocker[i].scale),
                                SpriteEffects.None,
                                0f);
                            break;
                    }
                }
            }

            // Lerp with 1 returns C_friendly2, the color DrawBGColors clears to, so the inner
            // shapes blend into the background.
            pale_star_circle = Color.Lerp(global.C_friendly1, global.C_friendly2, 1f);

            for (int i = 0; i < BlockerManager.MAX_BLOCKERS; i++)
            {
                if (blocker_manager.blocker[i].alive)
                {
                    switch (blocker_manager.blocker[i].type)
                    {
                        case BlockerType.CIRCLE:
                            if (blocker_manager.blocker[i].enemy)
                            {

                                // The enemy glow shifts from C_enemy1 toward C_friendly1 as
                                // player_fade rises. It uses a fixed alpha of 180 and 4 times the
                                // blocker scale.
                                Color c = Color.Lerp(global.C_enemy1, global.C_friendly1, global.player_fade);
                                c.A = 180;
                                sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_CIRCLE],
                                       global.PositionTransform(
                                       blocker_manager.blocker[i].position),
                                       null,
                                       c,
                                       0f,
                                       texture_centers[(int)TextureList.GRADIENT_CIRCLE],
                                       global.ScaleTransform(blocker_manager.blocker[i].scale * 4f),
                                       SpriteEffects.None,
                                       0f);
                            }
                            else
                            {
                                // Shrinking by EDGE on both axes leaves a rim from the first pass:
                                // a circle at scale 1 gets its inner cover at 0.975.
                                sprite_batch.Draw(this.textures[(int)TextureList.CIRCLE_HI],
                                       global.PositionTransform(
                                       blocker_manager.blocker[i].position),
                                       null,
                                       pale_star_circle,
                                       0f,
                                       texture_centers[(int)TextureList.CIRCLE_HI],
                                       global.ScaleTransform(
                                       blocker_manager.blocker[i].scale - Vector2.One * EDGE),
                                       SpriteEffects.None,
                                       0f);
                            }
                            break;
                        case BlockerType.BOX:
                            // Boxes shrink by EDGE × 4 = 0.1, only in Y when horizontal and only
                            // in X otherwise. The rim therefore shows along two sides, and the
                            // ends get none.
                            if (blocker_manager.blocker[i].horizontal)
                            {
                                sprite_batch.Draw(this.textures[(int)TextureList.BOX],
                                 global.PositionTransform(
                                 blocker_manager.blocker[i].position),
                                 null,
                                 pale_star_circle,
                                 0f,
                                 texture_centers[(int)TextureList.BOX],
                                 global.ScaleTransform(blocker_manager.blocker[i].scale - Vector2.UnitY * EDGE * 4f),
                                 SpriteEffects.None,
                                 0f);
                            }
                            else
                            {
                                sprite_batch.Draw(this.textures[(int)TextureList.BOX],
                                     global.PositionTransform(
                                     blocker_manager.blocker[i].position),
                                     null,
                                     pale_star_circle,
                                     0f,
                                     texture_centers[(int)TextureList.BOX],
                                     global.ScaleTransform(blocker_manager.blocker[i].scale - Vector2.UnitX * EDGE * 4f),
                                     SpriteEffects.None,
                                     0f);
                            }
                            break;
                        // Corners are scaled up by EDGE / 2 rather than down. LoadTexture sets
                        // CORNER_HI's origin to zero, so scaling grows the sprite away from its
                        // placement point and not around its middle.
                        case BlockerType.CORNER:
                            sprite_batch.Draw(this.textures[(int)TextureList.CORNER_HI],
                                global.PositionTransform(
                                blocker_manager.blocker[i].position),
                                null,
                                pale_star_circle,
                                blocker_manager.blocker[i].sprite_rotation,
                                 texture_centers[(int)TextureList.CORNER_HI],
                                global.ScaleTransform(
                                blocker_manager.blocker[i].scale + Vector2.One * (EDGE / 2f)),
                                SpriteEffects.None,
                                0f);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Frames the arena with four large boxes and four corner pieces in the outline color. Each
        /// side box is 2000.5 wide and centered BORDERS_THICK (1000) outside its edge. Taking w as
        /// the drawn width, it spans from 2000.25 outside the edge to 0.25 inside it and covers
        /// everything beyond. Side boxes are arena_height + 4000 tall, so they also cover the areas
        /// beyond the ends of the top and bottom strips.
        /// </summary>
        private void DrawBorders()
        {
            Color pale_star_circle = global.end_level ? Color.Lerp(global.C_dot1, global.C_dot0, global.RandomRange(0, 1f)) : global.C_friendly1;

            // The outline color uses the same end_level flicker as DrawBlockers, so borders and
            // blockers flicker in step only if RandomRange returns the same value in both calls.
            DrawBox(pale_star_circle, global.arena_left - BORDERS_THICK, Global.ARENA_CENTER.Y
                , 2000.5f, global.arena_height + 4000f);
            DrawBox(pale_star_circle, global.arena_right + BORDERS_THICK, Global.ARENA_CENTER.Y, 2000.5f, global.arena_height + 4000f);

            DrawBox(pale_star_circle, 
                Global.ARENA_CENTER.X, 
                global.arena_top - BORDERS_THICK,
                +global.arena_width, 2000.5f);
            DrawBox(pale_star_circle, 
                Global.ARENA_CENTER.X, 
                global.arena_bottom + BORDERS_THICK, 
                global.arena_width, 2000.5f);

            // Corner pieces sit arena_corner in from each arena corner, with size arena_corner,
            // which DrawCorner divides by 512. They are rotated in quarter turns so that one
            // sprite serves all four corners.
            DrawCorner(pale_star_circle, global.arena_left + global.arena_corner * 1f, global.arena_top + global.arena_corner * 1f, global.arena_corner, MathHelper.Pi); // up left
            DrawCorner(pale_star_circle, global.arena_right - global.arena_corner * 1f, global.arena_top + global.arena_corner * 1f, global.arena_corner, MathHelper.Pi * 1.5f); // up right
            DrawCorner(pale_star_circle, global.arena_right - global.arena_corner * 1f, global.arena_bottom - global.arena_corner * 1f, global.arena_corner, 0); // down right
            DrawCorner(pale_star_circle, global.arena_left + global.arena_corner * 1f, global.arena_bottom - global.arena_corner * 1f, global.arena_corner, MathHelper.PiOver2); // down left
        }


        /// <summary>
        /// The inner border pass in C_friendly2, drawn after DrawBlockers. Side boxes keep their
        /// centers but lose EDGE_2 (12.8) of width, so the left box now ends 6.15 outside the edge
        /// while the outline box ended 0.25 inside. That leaves a 6.4-wide rim. Top and bottom
        /// strips get wider by EDGE_2, and corner pieces grow by EDGE_2 / 2.
        /// </summary>
        private void DrawBorders2()
        {
            Color pale_star_circle = Color.Lerp(global.C_friendly1, global.C_friendly2, 1f);

            DrawBox(pale_star_circle, global.arena_left - BORDERS_THICK, Global.ARENA_CENTER.Y
                , 2000.5f - EDGE_2, global.arena_height + 4000f);
            DrawBox(pale_star_circle, global.arena_right + BORDERS_THICK, Global.ARENA_CENTER.Y, 2000.5f - EDGE_2, global.arena_height + 4000f);

            DrawBox(pale_star_circle, Global.ARENA_CENTER.X, global.arena_top - BORDERS_THICK,
                +global.arena_width + EDGE_2, 2000.5f - EDGE_2);
            DrawBox(pale_star_circle, Global.ARENA_CENTER.X, global.arena_bottom + BORDERS_THICK, global.arena_width + EDGE_2, 2000.5f - EDGE_2);

            DrawCorner(pale_star_circle, global.arena_left + global.arena_corner * 1f, global.arena_top + global.arena_corner * 1f, global.arena_corner+ EDGE_2 / 2f, MathHelper.Pi); // up left
            DrawCorner(pale_star_circle, global.arena_right - global.arena_corner * 1f, global.arena_top + global.arena_corner * 1f, global.arena_corner + EDGE_2 / 2f, MathHelper.Pi * 1.5f); // up right
            DrawCorner(pale_star_circle, global.arena_right - global.arena_corner * 1f, global.arena_bottom - global.arena_corner * 1f, global.arena_corner + EDGE_2 / 2f, 0); // down right
            DrawCorner(pale_star_circle, global.arena_left + global.arena_corner * 1f, global.arena_bottom - global.arena_corner * 1f, global.arena_corner + EDGE_2 / 2f, MathHelper.PiOver2); // down left
        }

        /// <summary>
        /// Draws BOX centered on (x, y), dividing w and h by 128 to build the scale vector. A w of
        /// 2000.5 gives an X scale of about 15.63.
        /// </summary>
        private void DrawBox(Color c, float x, float y, float w, float h)
        {
            sprite_batch.Draw(this.textures[(int)TextureList.BOX], 
                global.PositionTransform(Vector2.UnitX * x + Vector2.UnitY * y), 
                null, 
                c, 
                0f, 
                texture_centers[(int)TextureList.BOX], 
                global.ScaleTransform(Vector2.UnitX * (w / 128) + Vector2.UnitY * (h / 128)), 
                SpriteEffects.None, 
                0f);
        }

        /// <summary>
        /// s / 512 gives a uniform scale. With CORNER_HI's zero origin, (x, y) is the sprite's
        /// top-left point before rotation, and the rotation turns the sprite around that point.
        /// </summary>
        private void DrawCorner(Color c, float x, float y, float s, float rotation)
        {
            sprite_batch.Draw(this.textures[(int)TextureList.CORNER_HI], global.PositionTransform(Vector2.UnitX * x + Vector2.UnitY * y), null, c, rotation, this.texture_centers[(int)TextureList.CORNER_HI], global.ScaleTransform(s / 512f), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws each live item's base sprite, with alpha capped at 255, then extras by type. DOT
        /// items get an arrow at the screen edge when they are far off screen. SELECT_LEVEL items
        /// get a label, a best time and a star row. The label code indexes level_stats[level − 1],
        /// so SELECT_LEVEL items need a level of 1 or more.
        /// </summary>
        private void DrawItems()
        {
            Color c = global.C_friendly1;

            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                if (item_manager.item[i].alive)
                {
                    c = item_manager.item[i].color;
                    c.A = (byte)Math.Min(255f, item_manager.item[i].alpha * 255f);
                    sprite_batch.Draw(this.textures[item_manager.item[i].texture_index],
                        global.PositionTransform(item_manager.item[i].position),
                        null,
                        c,
                        item_manager.item[i].rotation,
                        texture_centers[item_manager.item[i].texture_index],
                        global.ScaleTransform(item_manager.item[i].scale),
                        SpriteEffects.None,
                        0f);

                    switch (item_manager.item[i].type)
                    {
                        case ItemType.DOT:

                            // Arrows appear only while highlight exceeds 0.01, and they fade as
                            // camera.zoom_in rises, disappearing at zoom_in 1. Highlight 1, alpha
                            // 1 and zoom_in 0 give A = 128.
                            if (item_manager.item[i].highlight > 0.01f)
                            {
                                c.A = (byte)Math.Min(255f, item_manager.item[i].alpha * item_manager.item[i].highlight * (1.0f - camera.zoom_in) * 128f);

                                // Projects the item to screen space with the camera's scale_out
                                // and center_out. The distance test and the arrow placement both
                                // work in that space, so the arrow is drawn at offset_pos without
                                // PositionTransform.
                                Vector2 screen_pos = item_manager.item[i].position * camera.scale_out + camera.center_out;
                                Vector2 offset_pos = Global.SCREEN_CENTER - screen_pos;

                                // Comparing squared lengths avoids a square root.
                                Boolean draw_offscreen = (offset_pos.LengthSquared() > far_dist_sq);


                                if (draw_offscreen)
                                {
                                    // offset_pos points from the dot toward the screen center. A
                                    // dot 800 units right of center gives (−800, 0), whose squared
                                    // length is 640000 > 102400. Normalized it is (−1, 0), so the
                                    // arrow lands at center + (320, 0), on the line toward the
                                    // dot.
                                    offset_pos.Normalize();
                                    Vector2 rotate_vec = offset_pos;
                                    float orb_rotation = global.VectorToAngle(rotate_vec);

                                    offset_pos = far_dist * offset_pos;

                                    offset_pos = Global.SCREEN_CENTER - offset_pos;

                                    sprite_batch.Draw(this.textures[(int)TextureList.ARROW], offset_pos, null, c, orb_rotation, texture_centers[(int)TextureList.ARROW], global.ScaleTransform(2.0f * item_manager.item[i].scale), SpriteEffects.None, 0f);
                                }
                            }
                            break;

                        case ItemType.SELECT_LEVEL:
                            // Every fifth level gets a second copy of its sprite on top at 0.8
                            // times the scale.
                            if (item_manager.item[i].level % 5 == 0)
                            {
                                sprite_batch.Draw(this.textures[item_manager.item[i].texture_index],
                                    global.PositionTransform(item_manager.item[i].position),
                                    null,
                                    c,
                                    item_manager.item[i].rotation,
                                    texture_centers[item_manager.item[i].texture_index],
                                    global.ScaleTransform(item_manager.item[i].scale) * 0.8f,
                                    SpriteEffects.None,
                                    0f);
                            }

                            string name;
                            // Levels 1 to 30 show their number; higher levels show X plus their
                            // offset from 30, so level 33 reads X3.
                            if (item_manager.item[i].level < 31)
                                name = item_manager.item[i].level.ToString();
                            else
                                name = "X" + ((item_manager.item[i].level - 30).ToString());

                            // Locked levels get a single label in C_friendly1 with no shadow.
                            // Unlocked levels below LEVEL_CREDITS get a shadowed label, a best
                            // time and stars. LEVEL_CREDITS and above become text buttons.
                            if (item_manager.item[i].level < Global.LEVEL_CREDITS && global.level_stats[item_manager.item[i].level - 1].locked)
                            {
                                this.DrawStringLarge(name, this.global.PositionTransform(item_manager.item[i].position + Vector2.UnitY * 5 + Vector2.One * 1.5f), global.ScaleTransform(item_manager.item[i].scale.X) * 2f, StringOffset.CENTER, global.C_friendly1, item_manager.item[i].alpha * 255f);
                            }
                            else if (item_manager.item[i].level < Global.LEVEL_CREDITS)
                            {
                                this.DrawStringLarge(name, this.global.PositionTransform(item_manager.item[i].position + Vector2.UnitY * 5 + Vector2.One * 4.5f), global.ScaleTransform(item_manager.item[i].scale.X) * 2f, StringOffset.CENTER, global.C_friendly2, item_manager.item[i].alpha * 255f);
                                this.DrawStringLarge(name, this.global.PositionTransform(item_manager.item[i].position + Vector2.UnitY * 5 + Vector2.One * 1.5f), global.ScaleTransform(item_manager.item[i].scale.X) * 2f, StringOffset.CENTER, item_manager.item[i].color, item_manager.item[i].alpha * 255f);

                                int hi = this.global.HighUnlock(item_manager.item[i].level - 1);

                                float s = item_manager.item[i].scale.X;
                                Color c2 = global.C_friendly2;
                                // highlight × 5 reaches full alpha at highlight 0.2, and at 0 the
                                // best-time line is skipped. The position is passed untransformed,
                                // because DrawStringSmallShadow applies PositionTransform itself.
                                float a = item_manager.item[i].highlight * 5f;
                                if (a > 0f)
                                {
                                    this.DrawStringSmallShadow("BEST: " + this.global.GetBestTime(item_manager.item[i].level - 1), item_manager.item[i].position + Vector2.UnitY * (60f * s), 1.0f * s, c, c2, a);
                                }

                                // DrawStars receives a position and scale that are already
                                // transformed. HighUnlock's result sets the star count, and a
                                // value of 5 also switches the fill from C_1f0 to C_1f0g.
                                DrawStars(this.global.PositionTransform(item_manager.item[i].position + Vector2.UnitY * (90f * s)), this.global.ScaleTransform(0.2f * s), c2, hi == 5 ? this.global.C_1f0g : this.global.C_1f0, hi);
                            }
                            else
                            {
                                // LEVEL_CREDITS shows BUY in trial mode and CREDITS otherwise, and
                                // any higher level shows HELP. These word labels are drawn at half
                                // the scale of the number labels.
                                if (item_manager.item[i].level == Global.LEVEL_CREDITS)
                                    name = this.global.trial_mode ? "BUY" : "CREDITS";
                                else
                                    name = "HELP";

                                this.DrawStringLarge(name, this.global.PositionTransform(item_manager.item[i].position + Vector2.UnitY * 5 + Vector2.One * 4.5f), global.ScaleTransform(item_manager.item[i].scale.X) * 1f, StringOffset.CENTER, global.C_friendly2, item_manager.item[i].alpha * 255f);
                                this.DrawStringLarge(name, this.global.PositionTransform(item_manager.item[i].position + Vector2.UnitY * 5 + Vector2.One * 1.5f), global.ScaleTransform(item_manager.item[i].scale.X) * 1f, StringOffset.CENTER, item_manager.item[i].color, item_manager.item[i].alpha * 255f);
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// scale is divided by 256 before ScaleTransform, so callers pass a size: 512 gives a scale
        /// of 2.
        /// </summary>
        public void DrawCircleInverted(Vector2 pos, float scale, Color c)
        {
            sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_CIRCLE_HI2],
                               global.PositionTransform(pos),
                               null,
                               c,
                               0f,
                               texture_centers[(int)TextureList.GRADIENT_CIRCLE_HI2],
                               global.ScaleTransform(scale / 256f),
                               SpriteEffects.None,
                               0f);
        }

        /// <summary>
        /// scale is divided by 128 here, so 256 gives a scale of 2.
        /// </summary>
        public void DrawRingGradient(Vector2 pos, float scale, Color c)
        {
            sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_RING],
                   global.PositionTransform(pos),
                   null,
                   c,
                   0f,
                   texture_centers[(int)TextureList.GRADIENT_RING],
                   global.ScaleTransform(scale / 128f),
                   SpriteEffects.None,
                   0f);
        }

        /// <summary>
        /// With exactly 5 stars, draws a centered row of five filled stars at offsets −2..2 times
        /// 130 × scale. Any other count draws four slots at −1.5..1.5 and fills those whose index
        /// is below stars: 2 fills the two left slots, and 0 leaves four empty rings. pos and scale
        /// are used as given.
        /// </summary>
        public void DrawStars(Vector2 pos, float scale, Color c, Color c2, int stars)
        {
            Vector2 dvec = Vector2.UnitX * 130.0f * scale;
            if (stars == 5)
            {
                for (int i = 0; i < 5; i++)
                {
                    DrawSingleStar(true, pos + dvec * (i - 2f), scale, c, c2);
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    DrawSingleStar((stars > i), pos + dvec * (i - 1.5f), scale, c, c2);
                }
            }
        }

        /// <summary>
        /// Every slot draws GRADIENT_RING at 0.55 of scale in c. A filled slot adds STAR_CIRCLE at
        /// 0.45 in c2 on top. Neither draw transforms pos.
        /// </summary>
        public void DrawSingleStar(Boolean filled, Vector2 pos, float scale, Color c, Color c2)
        {
            this.sprite_batch.Draw(this.textures[(int)TextureList.GRADIENT_RING],
                             pos,
                             null,
                             c,
                             0f,
                             this.texture_centers[(int)TextureList.GRADIENT_RING],
                             scale * 0.55f,
                             SpriteEffects.None,
                             0f);

            if (filled)
            {
                sprite_batch.Draw(this.textures[(int)TextureList.STAR_CIRCLE],
                             pos,
                             null,
                             c2,
                             0f,
                             this.texture_centers[(int)TextureList.STAR_CIRCLE],
                             scale * 0.45f,
                             SpriteEffects.None,
                             0f);
            }
        }

        /// <summary>
        /// Picks the origin so that pos anchors the text. CENTER puts pos at the middle; RIGHT puts
        /// it at the right edge, centered vertically; LEFT puts it at the left edge, centered
        /// vertically; any other value leaves the origin at the top-left. The scale is halved, and
        /// pos is used as given, so callers transform it first. Draws into global.sprite_batch, so
        /// it must be called inside an open batch.
        /// </summary>
        public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c, float alpha)
        {
            Vector2 origin = Vector2.Zero;

            switch (so)
            {
                case StringOffset.CENTER:
                    origin = global.large_font.MeasureString(s) * 0.5f;
                    break;

                case StringOffset.RIGHT:
                    origin = global.large_font.MeasureString(s);
                    origin.Y *= 0.5f;
                    break;

                case StringOffset.LEFT:
                    origin = global.large_font.MeasureString(s);
                    origin.X = 0;
                    origin.Y *= 0.5f;
                    break;
            }

            // Color is a struct, so setting A changes only this copy. alpha must already be in
            // 0..255.
            c.A = (byte)alpha;

            global.sprite_batch.DrawString(global.large_font, s, pos, c, 0f, origin, scale * 0.5f, SpriteEffects.None, 0f);

        }

        /// <summary>
        /// Unlike DrawStringLarge, this applies PositionTransform and ScaleTransform itself, so pos
        /// and scale are arena values. The anchor is fixed to CENTER. alpha_mod is a 0..1 factor
        /// applied to both colors.
        /// </summary>
        public void DrawStringSmallShadow(string s, Vector2 pos, float scale, Color c1, Color c2, float alpha_mod)
        {
            Vector2 origin = Vector2.Zero;

            StringOffset so = StringOffset.CENTER;

            switch (so)
            {
                case StringOffset.CENTER:
                    origin = global.small_font.MeasureString(s) * 0.5f;
                    break;

                case StringOffset.RIGHT:
                    origin = global.small_font.MeasureString(s);
                    origin.Y *= 0.5f;
                    break;

                case StringOffset.LEFT:
                    origin = global.small_font.MeasureString(s);
                    origin.X = 0;
                    origin.Y *= 0.5f;
                    break;
            }

            c1.A = (byte)(255f * alpha_mod);
            c2.A = (byte)(255f * alpha_mod);

            // The shadow is drawn first, 2 units down and right, in c2, so c1 on top covers all of
            // it except the offset edge.
            global.sprite_batch.DrawString(global.small_font, s, global.PositionTransform(pos + Vector2.One * 2f), c2, 0f, origin, global.ScaleTransform(scale * 0.5f), SpriteEffects.None, 0f);
            global.sprite_batch.DrawString(global.small_font, s, global.PositionTransform(pos), c1, 0f, origin, global.ScaleTransform(scale * 0.5f), SpriteEffects.None, 0f);

        }
    }
}
